/*
 * Polled pointer enter and exit detection for this RectTransform. The caller checks
 * CheckEnterPointer and CheckExitPointer, and _enterFlg remembers whether the pointer was last
 * reported inside.
 */
using UnityEngine;

namespace Dranonor
{
    /// <summary>
    /// RectTransform領域のヒットチェック
    /// </summary>
    public class RectTransformHitCheck : MonoBehaviour
    {
        private Canvas _canvas = null;

        private RectTransform _rect = null;

        /// <summary>
        /// Set by a reported enter and cleared by a reported exit or by Reset, so each edge is
        /// reported once.
        /// </summary>
        bool _enterFlg;

        /// <summary>
        /// 初期化
        /// </summary>
        private void Awake()
        {
            _canvas = GetComponentInParent<Canvas>();
            _rect = GetComponent<RectTransform>();

        }

        public void Reset()
        {
            _enterFlg = false;
        }
        
        /// <summary>
        /// ヒットしたかのチェック（外部から）
        /// </summary>
        public bool CheckEnterPointer()
        {
            // For pointer positions outside, inside, inside, enter returns false, true, false; a
            // following check outside makes exit return true.
            if (_enterFlg) return false;
            if (CheckHitPointer())
            {
                _enterFlg = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// ヒットしているかのチェック
        /// </summary>
        public bool CheckHitPointer()
        {
            // Overlay canvases need a null camera; other render modes use the canvas's
            // worldCamera.
            Camera cam = _canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : _canvas.worldCamera;
            return RectTransformUtility.RectangleContainsScreenPoint(_rect, Input.mousePosition, cam );
        }

        public bool CheckExitPointer()
        {
            if (!_enterFlg) return false;
            if (!CheckHitPointer())
            {
                _enterFlg = false;
                return true;
            }

            return false;
        }
    }
}
