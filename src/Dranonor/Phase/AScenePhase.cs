/*
 * Runs a scene as nested phases. A MonoBehaviour owns a ScenePhaseManager and forwards its Update,
 * FixedUpdate and LateUpdate to the current phase. Each phase runs its own delegate and then
 * forwards to the current phase of its own child manager, so phases can nest. A phase change is a
 * coroutine on that MonoBehaviour: the old phase's PhaseEnd, which ends its child phase before
 * running its out routine, completes before the new phase's PhaseIn starts. A phase entered
 * without a manager gets a child manager that shares the same MonoBehaviour.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Dranonor.Phase
{
    /// <summary>
    ///  フェーズ用クラス
    /// </summary>
    public abstract class AScenePhase
    {
        /// <summary>全体管理クラスのインスタンス</summary>
        public ScenePhaseManager scenePhaseManager;
        /// <summary>Updateで呼ばれる処理</summary>
        public UnityAction PhaseUpdateAction;
        /// <summary>FixedUpdateで呼ばれる処理</summary>
        public UnityAction PhaseFixedUpdateAction;
        /// <summary>Lastで呼ばれる処理</summary>
        public UnityAction PhaseLateUpdateAction;
        /// <summary>フェーズインで呼ばれる処理</summary>
        public IEnumerator PhaseInAction;
        /// <summary>フェーズ終了で呼ばれる処理</summary>
        public IEnumerator PhaseOutAction;
        /// <summary>
        /// False while PhaseIn is running and true once it has finished; ChangePhaseCol sets both
        /// values.
        /// </summary>
        public bool IsPhaseIn;

        /// <summary>Updateで呼ばれる処理</summary>
        public virtual void PhaseUpdate()
        {
            PhaseUpdateAction?.Invoke();
            // scenePhaseManager is this phase's child manager, so the call recurses one level
            // down.
            scenePhaseManager.Phase?.PhaseUpdate();
        }

        /// <summary>FixedUpdateで呼ばれる処理</summary>
        public virtual void PhaseFixedUpdate()
        {
            PhaseFixedUpdateAction?.Invoke();
            scenePhaseManager.Phase?.PhaseFixedUpdate();
        }

        /// <summary>Lastで呼ばれる処理</summary>
        public virtual void PhaseLateUpdate()
        {
            PhaseLateUpdateAction?.Invoke();
            scenePhaseManager.Phase?.PhaseLateUpdate();
        }

        /// <summary>フェーズインで呼ばれる処理</summary>
        public virtual IEnumerator PhaseIn()
        {
            // Yielding an IEnumerator in a Unity coroutine runs it to completion; a null action
            // still costs one frame.
            yield return PhaseInAction;
        }

        /// <summary>フェーズ終了で呼ばれる処理</summary>
        public virtual IEnumerator PhaseEnd()
        {
            // Ends the child phase, and through it every deeper level, before this phase's own out
            // routine.
            yield return scenePhaseManager.Phase?.PhaseEnd();
            yield return PhaseOutAction;
        }
    }

    /// <summary>
    /// フェーズ管理用クラス.
    /// </summary>
    public class ScenePhaseManager
    {
        // 現在のフェーズ
        private AScenePhase _phase;
        // コルーチン用
        MonoBehaviour _sceneMonoBehaviour;

        public ScenePhaseManager(MonoBehaviour sceneMonoBehaviour)
        {
            _sceneMonoBehaviour = sceneMonoBehaviour;
        }

        // フェーズへのアクセス用
        public AScenePhase Phase { get => _phase; }

        public void CngPhase(AScenePhase phase)
        {
            // Re-selecting the current phase is ignored; passing null only ends the current phase.
            if (_phase == phase) return;

            if (_sceneMonoBehaviour != null)
            {
                _sceneMonoBehaviour.StartCoroutine(ChangePhaseCol(phase));
            }
            else
            {
                // Without a MonoBehaviour no coroutine can run, so the phase stays unchanged.
                Debug.LogError("有効になっていないPhaseでCngPhaseが実行されました");
            }
        }

        IEnumerator ChangePhaseCol(AScenePhase phase)
        {
            // The swap waits until the old phase's whole end sequence, child phases included, has
            // finished.
            yield return _phase?.PhaseEnd();        //終了フェーズを呼ぶ

            _phase = phase;

            //フェーズをClassのフィールド変数に代入していない場合
            if (phase != null && phase.scenePhaseManager == null) { phase.scenePhaseManager = new ScenePhaseManager(_sceneMonoBehaviour); }

            //もう一度null参照（PhaseEndで何かしらやっている可能性があるため）
            if (_phase != null)
            {
                _phase.IsPhaseIn = false;
                yield return _phase?.PhaseIn();        //開始フェーズを呼ぶ
                _phase.IsPhaseIn = true;

            }
        }

        public void ExitPhase()
        {
            // The end routine runs in the background while _phase is cleared at once, so frame
            // forwarding stops immediately.
            if (_phase != null && _sceneMonoBehaviour != null) _sceneMonoBehaviour.StartCoroutine(_phase.PhaseEnd());
            _phase = null;
        }

        public void Update()
        {
            _phase?.PhaseUpdate();
        }

        public void FixedUpdate()
        {
            _phase?.PhaseFixedUpdate();
        }

        public void LateUpdate()
        {
            _phase?.PhaseLateUpdate();
        }

        public bool PhaseTypeCheck<T>()
        {
            // Also true for subclasses of T; false when no phase is set.
            return _phase is T;
        }
    }
}
