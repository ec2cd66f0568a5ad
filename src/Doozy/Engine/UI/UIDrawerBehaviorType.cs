using UnityEngine;
using UnityEngine.Events;

namespace Doozy.Engine.UI
{
    /// <summary> Available UIDrawer Behavior Types</summary>
    public enum UIDrawerBehaviorType
    {
        //'Open' Behavior
        Open,
        //'Close' Behavior
        Close,
        //'Drag' Behavior
        Drag
    }
}
