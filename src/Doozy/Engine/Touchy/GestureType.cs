/*
 * Names the three main gesture kinds: tap, long tap and swipe.
 */
using Doozy.Engine.Progress;
using UnityEngine;
using UnityEngine.EventSystems;


namespace Doozy.Engine.Touchy
{
    /// <summary> Main gestures </summary>
    public enum GestureType
    {
        Tap,
        LongTap,
        Swipe
    }
}
