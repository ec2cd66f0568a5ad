/*
 * Holds the current LPhase and forwards Update, FixedUpdate and LateUpdate to its callbacks,
 * skipping any that are null. CngPhase exits the old phase before storing and entering the new
 * one.
 */
namespace Dranonor.LPhase
{
    public class LPhaseManager
    {
        private LPhase _phase;

        public LPhase Phase
        {
            get
            {
                return _phase;
            }
        }

        public virtual void Update()
        {
            this.Phase?.OnUpdate?.Invoke();
        }

        public virtual void FixedUpdate()
        {
            this.Phase?.OnFixedUpdate?.Invoke();
        }

        public virtual void LateUpdate()
        {
            this.Phase?.OnLateUpdate?.Invoke();
        }

        /// <summary>
        /// Passing null exits the current phase and leaves none active; passing the phase that is
        /// already current runs its OnExit and then its OnEnter.
        /// </summary>
        public void CngPhase(LPhase setPhase)
        {
            _phase?.OnExit?.Invoke();
            _phase = setPhase;
            _phase?.OnEnter?.Invoke();
        }

        public virtual void End()
        {
            _phase?.OnExit?.Invoke();
        }
    }
}
