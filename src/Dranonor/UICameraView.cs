/*
 * Renders camera into a screen-sized RenderTexture with a 24-bit depth buffer and shows it on
 * mainUiRawImage. Update rebuilds the texture whenever the screen size changes. On screens
 * narrower than 16:9, uiParticleParent is also shrunk.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dranonor
{
    public class UICameraView : MonoBehaviour
    {
        public Camera camera;
        public RawImage mainUiRawImage;

        public Transform uiParticleParent;

        /// <summary>
        /// 画面アスペクト
        /// </summary>
        public Vector2 aspect;


        private void Awake()
        {
            SettingRenderTexture();
        }

        private void Update()
        {
            if (camera.targetTexture.width != Screen.width || camera.targetTexture.height != Screen.height)
            {
                // The old texture is destroyed before its replacement is made, so resizes do not
                // keep earlier textures alive.
                Destroy(camera.targetTexture);
                SettingRenderTexture();
            }
        }

        private void SettingRenderTexture()
        {
            RenderTexture renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
            renderTexture.name = "Make_UICameraView";
            camera.targetTexture = renderTexture;
            mainUiRawImage.texture = renderTexture;

            //パーティクルの配置を調整
            uiParticleParent.localScale = Vector3.one;

            float targetAspectFHD = 16f / 9f;
            float aspectRate = (float) Screen.width / Screen.height;
            if (aspectRate < targetAspectFHD)
            {
                // The scale is the aspect ratio relative to 16:9: 1440x1080 gives 1.333 / 1.778 =
                // 0.75, while wider screens keep a scale of 1.
                uiParticleParent.localScale = Vector3.one * (aspectRate / targetAspectFHD);
            }
        }

        private void Reset()
        {
            camera = GetComponent<Camera>();
        }
    }
}
