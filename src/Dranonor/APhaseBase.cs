/*
 * Base for a phase that can nest a child phase through its own PhaseManager. Each per-frame call
 * runs this phase's callback first and then forwards to the active child, so updates flow from
 * parent to child. On end, the child is ended before this phase's out callback fires, so teardown
 * runs from child to parent.
 */
using UnityEngine.Events;

namespace Dranonor
{
    public abstract class APhaseBase
    {
        /// <summary>
        /// フレームワーク側で用意した便利な感じのフェーズ管理クラス
        /// </summary>
        public PhaseManager PhaseManager = new PhaseManager();

        public virtual void PhaseUpdate()
        {
            // 最初にUpdate
            PhaseUpdateAction?.Invoke();

            // 子供達にも流す
            this.PhaseManager.Phase?.PhaseUpdate();
        }

        public virtual void PhaseFixedUpdate()
        {
            // 最初にUpdate
            PhaseFixedUpdateAction?.Invoke();

            // 子供達にも流す
            this.PhaseManager.Phase?.PhaseFixedUpdate();
        }

        public virtual void PhaseLateUpdate()
        {
            // 最初にUpdate
            PhaseLateUpdateAction?.Invoke();

            // 子供達にも流す
            this.PhaseManager.Phase?.PhaseLateUpdate();
        }

        public UnityAction PhaseUpdateAction      = null;
        public UnityAction PhaseFixedUpdateAction = null;
        public UnityAction PhaseLateUpdateAction  = null;

        // 開始を通知
        public virtual void PhaseIn()
        {
            PhaseInAction?.Invoke();
        }
        
        // フェーズの終了を通知
        public virtual void PhaseEnd()
        {
            // 子供達には先に終了を伝える
            this.PhaseManager.Phase?.PhaseEnd();

            // 終わったので通知
            PhaseOutAction?.Invoke();
        }


        /// <summary>
        /// PhaseIn only fires PhaseInAction and starts no child; a child is entered when it is set
        /// through PhaseManager.
        /// </summary>
        public UnityAction PhaseInAction  = null;
        public UnityAction PhaseOutAction = null;
    }
}
