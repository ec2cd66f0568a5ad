/*
 * The two states a toggle can be in: On and Off.
 */
using Doozy.Engine.UI.Animation;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Doozy.Engine.UI
{
    /// <summary> UIToggle states </summary>
    public enum UIToggleState
    {
        On,
        Off
    }
}
