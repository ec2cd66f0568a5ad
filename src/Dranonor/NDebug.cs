/*
 * Logging helpers: LogColor wraps the message in a rich-text colour tag built from the RGBA hex of
 * color. GetFps returns the rate implied by the last frame's Time.deltaTime alone, and a deltaTime
 * of 0 gives float infinity.
 */
using UnityEngine;

namespace Dranonor
{
    public static class NDebug
    {
        public static void LogColor(string message, Color color)
        {
            var hex = ColorUtility.ToHtmlStringRGBA(color);   // カラーをhexカラーに変換
            Debug.Log($"<color=#{hex}>{message}</color>");
        }
        
        public static float GetFps()
        {
            return 1 / Time.deltaTime;
        }
    }
}
