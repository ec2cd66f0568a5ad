/*
 * Drives one IUpdateState plus three optional delegates from the host's update calls. Update,
 * FixedUpdateAction and LateUpdateAction each call the state first and then the matching delegate.
 * Stop and ReStart toggle a flag that makes all three return early. Start swaps states, exiting
 * the old one before entering the new one.
 */
using System;

namespace Dranonor.Update
{
    /// <summary>
    /// Updateの時間で状態遷移させる
    /// </summary>
    public class UpdateStateMachine : StateMachineBase
    {
        public Action onUpdateAction;
        public Action onFixedUpdateAction;
        public Action onLateUpdateAction;


        protected IUpdateState State;

        //終了できる
        protected bool StopFlg;

        public virtual void Start(IUpdateState state)
        {
            State?.OnExit();
            State = state;
            // state must not be null here; Start runs even while the machine is stopped.
            State.OnEnter();
        }


        public void Stop()
        {
            StopFlg = true;
        }

        public void ReStart()
        {
            StopFlg = false;
        }

        public virtual void Update()
        {
            if (StopFlg) return;
            State?.OnUpdate();
            onUpdateAction?.Invoke();
        }

        public virtual void FixedUpdateAction()
        {
            if (StopFlg) return;
            State?.OnFixedUpdate();
            onFixedUpdateAction?.Invoke();
        }

        public virtual void LateUpdateAction()
        {
            if (StopFlg) return;
            State?.OnLateUpdate();
            onLateUpdateAction?.Invoke();
        }
    }


}
