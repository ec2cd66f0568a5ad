using UnityEngine;
using UnityEngine.EventSystems;

namespace Doozy.Engine.Touchy
{
    /// <summary> Simplified list of swipe directions </summary>
    public enum SimpleSwipe
    {
        None,
        Left,
        Right,
        Up,
        Down
    }

    /// <summary> Complete list of swipe directions. No exclusions! Let the user handle the swipes how they like </summary>
    public enum Swipe
    {
        None,
        UpLeft,
        Up,
        UpRight,
        Left,
        Right,
        DownLeft,
        Down,
        DownRight
    }
}
