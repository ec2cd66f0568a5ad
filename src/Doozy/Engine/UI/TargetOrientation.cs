/*
 * Orientation a view targets: portrait, landscape, or Any to accept either one.
 */
using Doozy.Engine.Orientation;
using UnityEngine;

namespace Doozy.Engine.UI
{
    /// <summary> UIOrientationView's TargetOrientation</summary>
    public enum TargetOrientation
    {
        Portrait,
        Landscape,
        Any
    }
}
