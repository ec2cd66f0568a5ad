/*
 * Converts a transform's world position into coordinates scaled to the CanvasScaler's reference
 * resolution, with the origin at the middle of the main camera's view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dranonor.Extensions.UnityEngine.UI
{
    public static class CanvasScalerExtension
    {
        /// <summary>
        /// カメラから見たキャンバスローカル座標に変換して返します。
        /// </summary>
        /// <param name="self"></param>
        /// <param name="tgtPostion"></param>
        /// <returns></returns>
        public static Vector3 GetObjectLocalPostion(this CanvasScaler self,Transform tgtPostion)
        {
            Vector3 viewPos = Camera.main.WorldToViewportPoint(tgtPostion.position);
            // Subtracting 0.5 moves the origin to the centre. For example, viewport x 0.75 with a
            // reference width of 1920 gives (0.75 − 0.5) × 1920 = 480. z stays the unscaled camera
            // depth.
            viewPos -= new Vector3(0.5f, 0.5f);

            float x = self.referenceResolution.x * viewPos.x;
            float y = self.referenceResolution.y * viewPos.y;


            return new Vector3(x, y, viewPos.z);
        }


    }

}
