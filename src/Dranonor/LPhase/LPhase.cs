/*
 * A set of optional callbacks for one phase: entering it, the three per-frame updates, and leaving
 * it.
 */
using System;

namespace Dranonor.LPhase
{
    public class LPhase
    {
        public Action OnEnter;
        public Action OnUpdate;
        public Action OnFixedUpdate;
        public Action OnLateUpdate;
        public Action OnExit;

    }
}
