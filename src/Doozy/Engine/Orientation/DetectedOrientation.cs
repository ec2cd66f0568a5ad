/*
 * Result of orientation detection: Unknown, Portrait or Landscape.
 */
using UnityEngine;

namespace Doozy.Engine.Orientation
{
    public enum DetectedOrientation { Unknown, Portrait, Landscape }
}
