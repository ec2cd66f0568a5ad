/*
 * Sets only the alpha of a RawImage's color, clamped to the range 0–1, so for example −0.2 becomes
 * 0. A null RawImage is skipped.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Dranonor.Extensions.UnityEngine.UI
{
    public static class RawImageExtension
    {
        public static void SetAlpha(this RawImage rawImage, float alpha)
        {
            if (rawImage != null)
            {
                Color col = rawImage.color;
                col.a = Mathf.Clamp(alpha, 0f, 1f);
                rawImage.color = col;
            }
        }


    }

}
