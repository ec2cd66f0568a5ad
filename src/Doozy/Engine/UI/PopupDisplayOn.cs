using Doozy.Engine.UI.Animation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Doozy.Engine.UI
{
    /// <summary> Where the UIPopup will be displayed? </summary>
    public enum PopupDisplayOn
    {
        //The new popup will be created and shown on its own popup canvas (if none are currently open) - this will be the default option
        PopupCanvas,
        //The popup will be part of the target canvas (a popup canvas will not be created or used)
        TargetCanvas
    }
}
