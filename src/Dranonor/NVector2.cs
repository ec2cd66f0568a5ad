/*
 * Static forms of the Vector2 extension methods GetAngle and GetVector from
 * Dranonor.Extensions.UnityEngine. Each call only forwards, so results, units and direction
 * conventions are whatever those extensions define.
 */
using Dranonor.Extensions.UnityEngine;
using UnityEngine;

namespace Dranonor
{
    public static class NVector2
    {
        /// <summary>
        /// 角度を取得
        /// </summary>
        public static float GetAngle(Vector2 basePostion, Vector2 targetPostion)
        {
            return basePostion.GetAngle(targetPostion);
        }
        
        /// <summary>
        /// ベクトルを取得
        /// </summary>
        public static Vector2 GetDirection(Vector2 basePostion, Vector2 targetPostion)
        {
            return basePostion.GetVector(targetPostion);
        }

    }
}
