/*
 * Keeps this UI element over a world-space target. Every Update projects the target through
 * targetCamera to a screen point, converts that into the parent RectTransform's local space and
 * sets localPosition. SetTarget swaps the target at runtime, and Awake falls back to Camera.main
 * when no camera is assigned.
 */
using UnityEngine;

namespace Dranonor
{
    public class ObjectToCanvasUiView : MonoBehaviour
    {
        [SerializeField]
        private Camera targetCamera = null;

        /// <summary>
        /// 投影対象
        /// </summary>
        [SerializeField]
        private Transform targetObject = null;

        private Canvas _canvas = null;
        private RectTransform _rectTransform = null;

        public void SetTarget(Transform target)
        {
            targetObject = target;
        }

        private void Awake()
        {
            _canvas = GetComponentInParent<Canvas>();
            _rectTransform = GetComponent<RectTransform>();

            if (targetCamera == null)
            {
                targetCamera = Camera.main;
            }
        }

        // Update is called once per frame
        private void Update()
        {
            if (targetObject == null || _canvas == null || targetCamera == null)
            {
                return;
            }

            // The target is shifted by the camera-to-canvas vector before projecting. For example,
            // with the camera at (0, 0, -10) and the canvas at the origin, a target at (1, 0, 0)
            // is projected from (1, 0, 10).
            Vector3 cameraOffset = _canvas.transform.position - targetCamera.transform.position;
            Vector3 basePosition = RectTransformUtility.WorldToScreenPoint(targetCamera, targetObject.position + cameraOffset);

            // ワールド座標からSceneView座標に変換
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform.parent as RectTransform, basePosition,
                    _canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : targetCamera, out Vector2 localMousePos))
            {
                // Overlay canvases take a null camera for the conversion. When it fails,
                // localPosition keeps its last value and OnUpdate still runs; z is always forced
                // to 0.
                _rectTransform.localPosition = new Vector3(localMousePos.x, localMousePos.y, 0);
            }

            OnUpdate();
        }

        protected void OnUpdate()
        {

        }
    }
}
