/*
 * Singleton that lives in the additively loaded "N_SceneManager" scene and drives moves between
 * content scenes. Each content scene has a SceneBase on a root object. Exit runs its Out and Exit
 * coroutines and unloads the scene. Load adds the next scene, and Enter finds that scene's
 * SceneBase and runs Initialize, Apply with the parameter, the queued applied actions, and then
 * In. The static IsApply and IsIn flags show other code how far the current scene has got.
 * LoadingSceneStart and LoadingSceneTransition split a transition in two: first preload with
 * activation held back, then activate and switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Dranonor;
using Dranonor.Phase;
using Script.Addressable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace Dranonor
{
    //シーン遷移専用シーン
    public class N_SceneManager : Singleton_MonoBehaviour<N_SceneManager>
    {
        /// <summary>
        /// Makes sure StartUp only starts Enter once for this instance.
        /// </summary>
        private                  bool               _startedSceneLoad;
        public                   GameObject         loadingObject;
        private                  Action             _onLoadCompAction;
        public                   UnityEvent         onApplicationQuitAction;
        
        public UnityEvent onApplicationFocusEnter;
        public UnityEvent onApplicationFocusExit;
        
        public static string CommonSceneName
        {
            get { return "N_SceneManager"; }
        }

        /// <summary>
        /// These flags are static, so they outlive scene changes. _initializedSceneLoad is also
        /// polled by Enter.
        /// </summary>
        private static bool                 _initializedSceneLoad = false;
        private static bool                 _isApply              = false;
        private static bool                 _isIn = false;
        private        AsyncOperation       _loadingOperation; // UnityがSceneを読み込むメソッドLoadSceneAsync(名前)は、非同期処理のAsyncOperation型を返す
        /// <summary>
        /// Callbacks run once after the next Apply finishes, after which the list is replaced with
        /// an empty one.
        /// </summary>
        private static List<Action>  _applyedActions       = new List<Action>();

        public static bool IsApply
        {
            get { return _isApply; }
        }

        public static bool IsIn
        {
            get { return _isIn; }
        }


        public static void SetApplyedAction(Action setAction)
        {
            _applyedActions.Add(setAction);
        }

        /// <summary>
        /// Only the first call loads the common scene additively and sets the frame rate to 60.
        /// SceneBase.Awake calls this in every scene.
        /// </summary>
        public static void Initialize()
        {
            if (_initializedSceneLoad == false)
            {
                Application.targetFrameRate = 60;
                SceneManager.LoadScene(CommonSceneName, LoadSceneMode.Additive);
                _initializedSceneLoad = true;
            }
        }

        /// <summary>
        /// Called from SceneBase.Start. It makes the given scene active so that Enter finds its
        /// SceneBase, and runs Enter only on the first call.
        /// </summary>
        public void StartUp<T>(T sceneParameter, Scene scene) where T : SceneParam,new()
        {
            if (SceneManager.GetActiveScene() != scene)
            {
                SceneManager.SetActiveScene(scene);
            }

            if (_startedSceneLoad == false)
            {
                if (loadingObject != null)
                {
                    loadingObject.SetActive(false);
                }
                _startedSceneLoad = true;
                StartCoroutine(Enter(sceneParameter));
            }
        }

        //シーン遷移
        public void Transition<T>(T parameter, Action onLoadCompAction = null) where T : SceneParam, new()
        {
            // The stored callback runs after the new scene has loaded and before Enter begins. A
            // later Transition overwrites it.
            _onLoadCompAction = onLoadCompAction;
            StartCoroutine(Instance.Load(parameter));
        }

        public void LoadingSceneStart<T>(T parameter, Action<float> loadingAction = null) where T : SceneParam, new()
        {
            //ローディング画面を開始し、裏でシーンを読み込む（読み込んだら読み込み完了）
            IEnumerator LoadingSceneStartPublic(T constantParam)
            {
                // The result is stored in _loadingOperation so that LoadingSceneTransition can
                // release activation later.
                _loadingOperation = SceneManager.LoadSceneAsync( constantParam.SceneName, LoadSceneMode.Additive); // 非同期で次のシーンをロードする

                _loadingOperation.allowSceneActivation = false; //シーンが切り替わるタイミングを操作できるようにする

                while (_loadingOperation.progress < 0.9f) //シーンの読み込みが完了するまで待つ (progressが0.9fから１に行く途中で読み込み完了する)
                {
                    // For example, progress 0.45 is reported as 0.5. The loop ends once progress
                    // reaches 0.9, so the reported value stays below 1.
                    var progressValue = (_loadingOperation.progress / 0.9f); //進行率
                    loadingAction?.Invoke(progressValue);
                    
                    yield return null; //1フレーム待つ。処理を次へ回してるのでフリーズしない
                }

                Debug.unityLogger.Log("ロード切り替え待ち");//クリック待ち
            }
            
            StartCoroutine( LoadingSceneStartPublic(parameter));

        }
        
        //ローディング画面を終了し、シーン遷移する
        public void LoadingSceneTransition<T>(T parameter) where T : SceneParam, new()
        {
            

            IEnumerator LoadingSceneTransitionPublic(T constantParam)
            {
                if (_loadingOperation != null)
                {
                    // Once activation is allowed, Exit unloads the current active scene and Enter
                    // runs on the scene that is active afterwards.
                    _loadingOperation.allowSceneActivation = true; //シーン切り替えを実行する

                    yield return Exit();
                    
                    yield return Enter(constantParam);
                    _loadingOperation = null;
                }
            }

            // The error is only logged. The coroutine still starts, but it does nothing because it
            // checks for null too.
            if (_loadingOperation == null)
            {
                Debug.LogError("LoadingSceneTransition()は、LoadingScene()を実行してから呼び出してください");
            }

            
            StartCoroutine( LoadingSceneTransitionPublic(parameter));


        }

        
        /// <summary>
        /// Steps in order: leave and unload the current scene, show loadingObject while the next
        /// scene loads additively, hide it, wait one frame, run the Transition callback, then
        /// Enter.
        /// </summary>
        private IEnumerator Load<T>(T parameter) where T : SceneParam, new()
        {
            yield return Exit();
            
            if (loadingObject != null)
            {
                loadingObject.SetActive(true);
            }
            yield return SceneManager.LoadSceneAsync(parameter.SceneName, LoadSceneMode.Additive);
            if (loadingObject != null)
            {
                loadingObject.SetActive(false);
            }


            yield return null;
            _onLoadCompAction?.Invoke();

            yield return Enter(parameter);
        }

        private IEnumerator Enter<T>(T parameter) where T : SceneParam, new()
        {
            // Enter waits for Addressables initialization and for the common scene to have been
            // requested before it touches the new scene.
            yield return AddressableAsset.Initialize();
            
            while (_initializedSceneLoad == false)
            {
                yield return null;
            }
            
            // Reads the active scene, which StartUp sets from SceneBase.Start for a newly started
            // scene. First throws if no root object of that scene has a SceneBase.
            SceneBase invoker = SceneManager.GetActiveScene()
                .GetRootGameObjects()
                .SelectMany(g => g.GetComponents<SceneBase>()).First();

            yield return invoker.Initialize();
            yield return invoker.Apply(parameter);
            // IsApply becomes true only after Apply finishes, which lets the SceneBase update
            // methods start running.
            _isApply = true;
            
            foreach (var appliedAction in _applyedActions)
            {
                appliedAction?.Invoke();
            }
            _applyedActions = new List<Action>();

            // IsIn stays false until In finishes.
            yield return invoker.In();
            _isIn = true;
        }

        private IEnumerator Exit()
        {
            var scene = SceneManager.GetActiveScene();
            // First throws if no root object of the active scene has an ISceneBase component.
            ISceneBase invoker = scene.GetRootGameObjects()

                .SelectMany(g => g.GetComponents<ISceneBase>())
                .First();

            yield return invoker.Out(); //ウィンドウフレームがアウトするまで待つため変な位置に
            yield return invoker.Exit();

            // The flags are cleared only after unloading finishes, and they stay false until the
            // next scene's Apply and In complete.
            yield return SceneManager.UnloadSceneAsync(scene);
            _isApply = false;
            _isIn = false;
        }

        private void OnApplicationQuit()
        {
            onApplicationQuitAction?.Invoke();
        }

        /// <summary>
        /// Passes application focus changes to the two UnityEvents.
        /// </summary>
        public void OnApplicationFocus(bool hasFocus)
        {
            if (hasFocus)
            {
                onApplicationFocusEnter?.Invoke();
            }
            else
            {
                onApplicationFocusExit?.Invoke();
            }
        }
    }
}
