/*
 * IsBetween is inclusive at both ends and ignores argument order: IsBetween(5, 1, 1) is true.
 */
using UnityEngine;

namespace Dranonor
{
    public static class NMathf
    {
        /// <summary>
        /// 値の範囲内にいるか判定
        /// </summary>
        public static bool IsBetween(float a, float b,float value)
        {
            return value >= Mathf.Min(a, b) && value <= Mathf.Max(a, b);
        }
    }
}
