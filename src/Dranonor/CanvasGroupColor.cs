/*
 * Applies one colour to every Graphic on this object and its children, except those listed in
 * notCngGraphics. SetGroupColor stores the colour and pushes it out through CngColor.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Dranonor
{
    public class CanvasGroupColor : MonoBehaviour
    {
        [SerializeField] private Color color = Color.white;

        public List<Graphic> notCngGraphics;

        Graphic[] _images;

        private void OnColorCng()
        {
            CngColor();
        }

        /// <summary>
        /// カラー値を変更
        /// </summary>
        public void SetGroupColor(Color setColor)
        {
            color = setColor;
            CngColor();
        }

        private void CngColor()
        {
            // The Graphics are collected once and cached, so ones added later are not picked up
            // while the cache is non-empty.
            if (_images == null || _images.Length == 0)
            {
                _images = GetComponentsInChildren<Graphic>();
            }

            foreach (Graphic im in _images)
            {
                //チェック対象外
                if (notCngGraphics.IndexOf(im) != -1) continue;

                im.color = color;
            }
        }
    }
}
