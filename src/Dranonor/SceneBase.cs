/*
 * Base component for a content scene, placed on a root object. The non-generic SceneBase declares
 * the coroutines N_SceneManager drives (Initialize, Apply, In, Out, Exit) and holds the presenter
 * list. SceneBase<T> ties a scene to one SceneParam type, casts the incoming parameter, builds a
 * ScenePhaseManager in Awake, and on Start asks N_SceneManager to start the scene. Before that it
 * creates the manager scene if that has not happened yet. Its Update, FixedUpdate and LateUpdate
 * pass through to the phase manager and virtual hooks only while N_SceneManager.IsApply is true.
 */
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Dranonor;
using Dranonor.Phase;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Linq;
using _myProject.Script._NLib.N_Lib.Precenter;
using Unity.VisualScripting;

namespace Dranonor
{
    //Sceneに配置する。シーン毎の初期条件が変わる場合はOverrideする
    public abstract class SceneBase<T> : SceneBase, ISceneBase where T : SceneParam, new()
    {
        //イベントシステム系

        public EventSystem       eventSystem;

        /// <summary>
        /// Assigned in Awake with this scene, and used by Exit and the update methods.
        /// </summary>
        public ScenePhaseManager scenePhaseManager;

        /// <summary>
        /// Subclasses set up the scene here from the typed parameter. N_SceneManager waits for it
        /// before setting IsApply.
        /// </summary>
        public abstract IEnumerator Apply(T param);
        
        
        public virtual void AwakeVoid()
        {
            
        }

        /// <summary>
        /// scenePhaseManager is assigned only after AwakeVoid returns, so an override cannot use it
        /// yet.
        /// </summary>
        private void Awake()
        {
            AwakeVoid();
            N_SceneManager.Initialize();
            scenePhaseManager = new ScenePhaseManager(this);
        }

        
        public virtual void StartVoid()
        {
            
        }
        
        /// <summary>
        /// Children's presenters are collected and initialized before StartUp, so they are ready
        /// before Initialize and Apply run.
        /// </summary>
        private void Start()
        {
            StartVoid();
            Presenters = GetComponentsInChildren<NScenePresenter>().ToList();
            
            PrecentersInitialize();

            if (N_SceneManager.Instance != null)
            {
                // The first scene to start creates the manager scene and calls StartUp from its
                // callback, while later scenes call it at once. Each call passes a new default T.
                if (GameManager.IsLoaded == false)
                {
                    StartCoroutine(GameManager.CreateManagerScene(() =>
                    {
                        N_SceneManager.Instance.StartUp(new T(), gameObject.scene);
                    }));
                }
                else
                {
                    N_SceneManager.Instance.StartUp(new T(), gameObject.scene);
                }
            }
        }

        public override IEnumerator Initialize()
        {
            yield return null;
        }

        /// <summary>
        /// The cast throws if param is a SceneParam of another type.
        /// </summary>
        public sealed override IEnumerator Apply(SceneParam param)
        {
            var p = (T)param;
            yield return Apply(p);
        }

        public override IEnumerator In()
        {
            yield return null;
        }

        public override IEnumerator Out()
        {
            yield return null;
        }

        /// <summary>
        /// Ends the current phase before N_SceneManager unloads the scene.
        /// </summary>
        public override IEnumerator Exit()
        {
            scenePhaseManager.ExitPhase();
            yield return null;
        }

        #region Update
        /// <summary>
        /// Returns at once until N_SceneManager sets IsApply, and after Exit clears it.
        /// </summary>
        public void Update()
        {
            if (N_SceneManager.IsApply == false)
            {
                return;
            }
            
            scenePhaseManager.Update();
            UpdateVoid();
        }
        public virtual void UpdateVoid()
        {
            
        }
        public void FixedUpdate()
        {
            if (N_SceneManager.IsApply == false)
            {
                return;
            }
            
            scenePhaseManager.FixedUpdate();
            FixedUpdateVoid();
        }
        public virtual void FixedUpdateVoid()
        {
            
        }
        public void LateUpdate()
        {
            if (N_SceneManager.IsApply == false)
            {
                return;
            }
            
            scenePhaseManager.LateUpdate();
            LateUpdateVoid();
        }
        public virtual void LateUpdateVoid()
        {
            
        }

        #endregion

        /// <summary>
        /// Returns the first presenter of type T0. If there is none, it adds one to this
        /// GameObject, initializes it, caches it in Presenters and logs a warning-coloured message.
        /// </summary>
        public T0 GetP<T0>() where T0: NScenePresenter
        {
            var p = Presenters.FirstOrDefault(x => x is T0);
            if (p == null)
            {
                p = this.AddComponent<T0>();
                p.Initialize();
                Presenters.Add(p);
                NDebug.LogColor(typeof(T0).Name + "をSceneBaseに追加しました",Color.yellow);
            }

            return (T0)p;
        }
    }

    public abstract class SceneBase : MonoBehaviour, ISceneBase
    {
        /// <summary>
        /// Filled from the children in SceneBase&lt;T&gt;.Start and added to by GetP.
        /// </summary>
        protected List<NScenePresenter> Presenters;

        public abstract IEnumerator Initialize();
        public abstract IEnumerator Apply(SceneParam param);
        public abstract IEnumerator In();
        public abstract IEnumerator Out();
        public abstract IEnumerator Exit();


        #region Awake
        private void Awake()
        {
            // Makes sure the common scene is requested from every scene that has a SceneBase.
            N_SceneManager.Initialize();
        }
        #endregion

        public void PrecentersInitialize()
        {
            foreach (var p in Presenters)
            {
                p.Initialize();
            }
        }
    }
}
