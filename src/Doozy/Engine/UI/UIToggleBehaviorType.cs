using Doozy.Engine.Nody;
using Doozy.Engine.Nody.Models;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Doozy.Engine.UI
{
    /// <summary> Available behavior types for a UToggle </summary>
    public enum UIToggleBehaviorType
    {
        OnClick,
        OnPointerEnter,
        OnPointerExit,
        OnSelected,
        OnDeselected
    }
}
