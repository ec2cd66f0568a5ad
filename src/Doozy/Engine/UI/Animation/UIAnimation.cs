using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Doozy.Engine.UI.Animation
{
    /// <summary> Animation "Owner" types </summary>
    public enum AnimationType
    {
        Undefined,
        Show,
        Hide,
        Loop,
        Punch,
        State
    }

    /// <summary> One transition for a given property </summary>
    public enum AnimationAction
    {
        Move,
        Rotate,
        Scale,
        Fade
    }

    /// <summary> Sets the ease type for an animation </summary>
    public enum EaseType
    {
        //Sets the ease using one of the predefined easing functions (selected from a drop-down menu)
        //More info about easing functions available at 'http://dotween.demigiant.com/documentation.php'
        Ease,
        //Creates a custom easing curve
        AnimationCurve
    }

    /// <summary> Predefined directions available on a UI components </summary>
    public enum Direction
    {
        Left,
        Right,
        Top,
        Bottom,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        CustomPosition
    }
}
