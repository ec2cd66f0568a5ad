/*
 * Copies the RawImage's current texture into targetRenderTexture with Graphics.Blit every frame
 * while both references are set. In the editor, Reset fills sourceRawImage from this object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dranonor
{
    /// <summary>
    /// RawImageをレンダーテクスチャに書き込みを行い、
    /// シェーダー効果などをかけるために使用する
    /// </summary>
    public class RawImageToRenderTexture : MonoBehaviour
    {
        [Header("References")]
        public RawImage sourceRawImage;     // テクスチャを書き込む RawImage
        public RenderTexture targetRenderTexture;  // 書き込み先の RenderTexture

        private void Reset()
        {
            sourceRawImage = GetComponent<RawImage>();
        }

        void Update()
        {
            if (sourceRawImage != null && targetRenderTexture != null)
            {
                CopyRawImageToRenderTexture();
            }
        }

        void CopyRawImageToRenderTexture()
        {
            var texture = sourceRawImage.texture;

            RenderTexture.active = targetRenderTexture;
            // RawImage の texture を RenderTexture に書き込む
            if (texture != null)
            {
                // The whole texture is copied, without the RawImage's uvRect or colour. When
                // texture is null nothing is drawn and the target keeps its previous contents.
                Graphics.Blit(texture, targetRenderTexture);
            }
            // Setting the active target back to null returns later rendering to the screen.
            RenderTexture.active = null;
        }
    }
}
