/*
 * Base for managers that are driven from outside. Update, FixedUpdate and Reset each invoke an
 * assignable delegate, and subclasses can override them to add their own behaviour.
 */
using System;

namespace Dranonor.NAbstract
{
    public abstract class ANManager
    {
        public Action OnUpdateAction;
        public Action OnFixedUpdateAction;

        public Action OnResetAction;

        public virtual void Update()
        {
            OnUpdateAction?.Invoke();
        }

        public virtual void FixedUpdate()
        {
            OnFixedUpdateAction?.Invoke();
        }
        
        public virtual void Reset()
        {
            OnResetAction?.Invoke();
        }
    }
}
