using Doozy.Engine.UI.Animation;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Doozy.Engine.UI
{
    /// <summary> UIView's start behavior : This is what the UIView will do when the Start method is called </summary>
    public enum UIViewStartBehavior
    {
        //The UIView will do nothing when the Start method is called
        DoNothing,
        //The UIView will become not visible and have its parent object disabled
        Hide,
        //The UIView will try to play the show animation when the Start method is called and become visible
        PlayShowAnimation
    }

    /// <summary> The visibility state of the UIView </summary>
    public enum VisibilityState
    {
        //The UIView is visible and is the root of the UIView object (the parent object is enabled and active)
        Visible,
        //The UIView is not visible and is the root of the UIView object (the parent object is disabled and not active)
        NotVisible,
        //The UIView is not visible and is in the process of hiding (animating)
        Hiding,
        //The UIView is visible and is in the process of showing (animating)
        Showing
    }
}
