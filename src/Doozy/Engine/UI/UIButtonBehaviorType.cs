/*
 * Ten trigger kinds a button behavior can be bound to, covering clicks of several kinds, pointer
 * enter, exit, down and up, and selection changes.
 */
using Doozy.Engine.Nody;
using Doozy.Engine.Nody.Models;
using UnityEngine;
using UnityEngine.Events;

namespace Doozy.Engine.UI
{
    /// <summary> Available behavior types for a UIButton </summary>
    public enum UIButtonBehaviorType
    {
        OnClick,
        OnDoubleClick,
        OnLongClick,
        OnPointerEnter,
        OnPointerExit,
        OnPointerDown,
        OnPointerUp,
        OnSelected,
        OnDeselected,
        OnRightClick
    }
}
