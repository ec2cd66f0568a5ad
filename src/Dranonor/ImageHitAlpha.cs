/*
 * Pushes threshold into the Image's alphaHitTestMinimumThreshold, so raycasts hit only pixels
 * whose alpha is at least that value. Reset runs when the component is added, and OnValidate runs
 * on each inspector edit.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dranonor
{
    [RequireComponent(typeof(Image))]
    public class ImageHitAlpha : MonoBehaviour
    {
        [SerializeField,HideInInspector]
        private Image image = null;

        [SerializeField,Range(0, 1)]
        private float threshold = 0;

        private void Reset()
        {
            image = GetComponent<Image>();
            image.alphaHitTestMinimumThreshold = threshold;
        }

        private void OnValidate()
        {
            // Editor内でのコンポーネント追加を判定
            if (image == null)
            {
                Reset();
            }

            image.alphaHitTestMinimumThreshold = threshold;
        }
    }
}
