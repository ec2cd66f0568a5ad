/*
 * Keeps the camera view at a fixed baseWidth:baseHeight ratio as the window size changes. Start
 * caches the Camera and, when canvasList is empty, fills it with every CanvasScaler found in the
 * scene. Start and then each Update call CameraUIRect, which does nothing until Screen size
 * differs from the last saved size. On a change it sets each scaler's width/height match. When
 * cameraRectCngFlg is set, it also shrinks the camera rect to a centred box and calls the virtual
 * CameraUIRectChange hook for subclasses.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


namespace Dranonor
{
    /// <summary>
    /// 画面収縮
    /// </summary>
    public class CameraAspectFix : MonoBehaviour
    {
        /// <summary>
        /// FHD基準サイズ
        /// </summary>
        public float baseWidth = 16;
        public float baseHeight = 9;
        public bool cameraRectCngFlg = true;

        protected Camera _camera;
        public List<CanvasScaler> canvasList;
        private int _saveWidth;
        private int _saveHeight;
        protected bool MathWidthFlg;

        void Start()
        {
            _camera = GetComponent<Camera>();
            if (canvasList.Count == 0)
            {
                canvasList = FindObjectsOfType<CanvasScaler>().ToList();
            }

            CameraUIRect();
        }
        private void Update()
        {
            CameraUIRect();
        }

        /// <summary>
        /// Setting both to -1 makes the next CameraUIRect recompute, since no screen size equals
        /// -1.
        /// </summary>
        private void RefleshAspect()
        {
            _saveWidth = _saveHeight = -1;
        }

        protected void CameraUIRect()
        {
            if (_saveWidth == Screen.width && _saveHeight == Screen.height) return;

            // True when the screen is taller than the base ratio, e.g. 1440x1080 gives 0.75 >
            // 0.5625. A match of 0 then scales the canvases by width; otherwise they scale by
            // height.
            MathWidthFlg = (float)Screen.height / Screen.width > (baseHeight / baseWidth);
            foreach (CanvasScaler canvasScaler in canvasList)
            {
                float match = 1f;
                //画面が縦長（主に3:4とか）に対応するために横固定。
                if (MathWidthFlg) match = 0;
                canvasScaler.matchWidthOrHeight = match;
            }
            // The size is saved before the flag check, so with cameraRectCngFlg off only the
            // canvas match is redone on each size change.
            _saveWidth = Screen.width;
            _saveHeight = Screen.height;

            if (!cameraRectCngFlg) return;

            // force is the largest uniform scale that fits the base ratio. For 1920x1440 it is
            // min(160, 120) = 120, so the rect becomes (0, 0.125, 1, 0.75), with bars above and
            // below.
            float force = Mathf.Min(Screen.height / baseHeight, Screen.width / baseWidth);
            float resizeWidth = baseWidth * force / Screen.width;
            float resizeHeight = baseHeight * force / Screen.height;
            _camera.rect = new Rect((1 - resizeWidth) * 0.5f, (1 - resizeHeight) * 0.5f, resizeWidth, resizeHeight);

            CameraUIRectChange();
        }

        /// <summary>
        /// サイズ変更時イベント
        /// </summary>
        protected virtual void CameraUIRectChange() { }

    }
}
