/*
 * Reports whether Input.mousePosition, measured in pixels from the bottom-left, lies outside the
 * screen; x equal to Screen.width still counts as inside.
 */
using UnityEngine;

namespace Dranonor
{
    public static class NMouse
    {
        /// <summary>
        /// 範囲外にいるかを取得
        /// </summary>
        public static bool IsOutsideScreen()
        {
            var mPos = Input.mousePosition;
            return mPos.x < 0 || mPos.x > Screen.width || mPos.y < 0 || mPos.y > Screen.height;
        }
    }
}
