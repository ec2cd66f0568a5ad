/*
 * Colour helpers: ChangeAlpha returns a copy with only the alpha replaced, and HexToColor reads
 * "RRGGBB" with an optional '#'.
 */
using UnityEngine;

namespace Dranonor
{
    public static class NColor
    {
        public static Color ChangeAlpha(Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }
        
        public static Color HexToColor(string hex)
        {
            hex = hex.Replace("#", "");

            // Each pair is one byte scaled to 0–1, e.g. "FF8000" gives 1, about 0.502 and 0. Alpha
            // is always 1, characters past the sixth are ignored, and fewer than six make
            // Substring throw.
            var r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            var g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            var b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

            return new Color(r / 255f, g / 255f, b / 255f);
        }
    }
}
