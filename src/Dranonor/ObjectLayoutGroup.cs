/*
 * Every frame, places each child returned by GetChildren at this object's world position plus
 * spanVector3 times the child's index. With a span of (2, 0, 0) the children sit at +0, +2 and +4
 * on x. The span is added in world space, so this object's rotation and scale do not affect it.
 */
using Dranonor.Extensions.UnityEngine;
using UnityEngine;

namespace Dranonor
{
    public class ObjectLayoutGroup : MonoBehaviour
    {
        public Vector3 spanVector3 = Vector3.zero;

        public void Update()
        {
            AutoLayoutSet();
        }

        /// <summary>
        /// オートレイアウト
        /// </summary>
        private void AutoLayoutSet()
        {
            // Unity's == reports a destroyed component as null, so a destroyed layout does
            // nothing.
            if (this == null)
            {
                return;
            }

            var children = gameObject.GetChildren();
            for (int i = 0; i < children.Length; ++i)
            {
                children[i].position = transform.position + (spanVector3 * i);
            }
        }
    }
}
