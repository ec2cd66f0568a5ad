/*
 * Extends CameraAspectFix so that, on each screen-size change, mainCamera renders into a new
 * screen-sized RenderTexture with no depth buffer, using the same centred rect. That texture is
 * then shown on postDrawTexture.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dranonor {
    public class PostCameraAspectFix: CameraAspectFix {

        public Camera mainCamera;
        public RawImage postDrawTexture;

        protected override void CameraUIRectChange()
        {
            base.CameraUIRectChange();
            RenderTexture target = new RenderTexture(Screen.width, Screen.height, 0);
            mainCamera.targetTexture = target;
            float force = Mathf.Min(Screen.height / baseHeight, Screen.width / baseWidth);
            float resizeWidth = baseWidth * force / Screen.width;
            float resizeHeight = baseHeight * force / Screen.height;
            mainCamera.rect = new Rect((1 - resizeWidth) * 0.5f, (1 - resizeHeight) * 0.5f, resizeWidth, resizeHeight);
            postDrawTexture.texture = target;
            // The size is the base size divided by the rect fraction: at 1920x1440 the rect is 1
            // by 0.75, so sizeDelta becomes (16, 12).
            postDrawTexture.rectTransform.sizeDelta = new Vector2(baseWidth/resizeWidth, baseHeight/resizeHeight);
        }
    }

}
