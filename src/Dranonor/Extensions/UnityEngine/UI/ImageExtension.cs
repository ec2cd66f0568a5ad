/*
 * Sets only the alpha of an Image's color, clamped to the range 0–1, so for example 1.4 becomes 1.
 * A null image is left alone.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Dranonor.Extensions.UnityEngine.UI
{
    public static class ImageExtension
    {
        public static void SetAlpha(this Image image, float alpha)
        {
            if (image != null)
            {
                Color col = image.color;
                col.a = Mathf.Clamp(alpha, 0f, 1f);
                image.color = col;
            }
        }


    }

}
