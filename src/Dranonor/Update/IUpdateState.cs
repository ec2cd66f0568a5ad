/*
 * Adds three update callbacks to the enter and exit hooks inherited from IState.
 */
using UnityEngine;

namespace Dranonor.Update
{
    public interface IUpdateState : IState
    {
        void OnUpdate();
        void OnFixedUpdate();
        void OnLateUpdate();
    }
}
