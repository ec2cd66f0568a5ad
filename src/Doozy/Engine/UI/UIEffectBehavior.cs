using Doozy.Engine.Nody;
using Doozy.Engine.Soundy;
using UnityEngine;

namespace Doozy.Engine.UI
{
    /// <summary> Special Effect Node behavior </summary>
    public enum UIEffectBehavior
    {
        //Special Effect's Play behavior
        Play,
        //Special Effect's Stop behavior
        Stop
    }
}
