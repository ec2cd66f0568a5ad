/*
 * Declares parameterless enter and exit hooks for a state to implement.
 */
using UnityEngine;

namespace Dranonor
{
    public interface IState
    {
        void OnEnter();
        void OnExit();
    }
}
