/*
 * Copies another RectTransform's sizeDelta onto this one every Update, in edit mode as well, one
 * axis at a time. _横シンクロ governs x and _縦シンクロ governs y, and an axis set to シンクロしない keeps its own
 * value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Dranonor
{

    //RectTransformのサイズを対象のRectTransformと同期する

    [ExecuteInEditMode]
    public class ContainsSizeSynchro : UIBehaviour
    {

        [SerializeField]
        private RectTransform target;
        [SerializeField]
        private SyncroType _縦シンクロ;
        [SerializeField]
        private SyncroType _横シンクロ;

        enum SyncroType
        {
            シンクロしない,
            シンクロする,
        }

        //自分自身の情報を参照しとく
        RectTransform myRect;
        protected override void Start()
        {
            base.Start();
            // myRect is set only here, so SetDiray relies on Start having run before the first
            // Update.
            myRect = GetComponent<RectTransform>();
        }
        void Update()
        {
            SetDiray();
        }

        /// <summary>
        ///  ずれ調整
        /// </summary>
        private void SetDiray()
        {
            if (target != null)
            {
                // sizeDelta is copied rather than the rect size, so the two rects show the same
                // size only when their anchors are set alike.
                var xSize = _横シンクロ == SyncroType.シンクロする ? target.sizeDelta.x : myRect.sizeDelta.x;
                var ySize = _縦シンクロ == SyncroType.シンクロする ? target.sizeDelta.y : myRect.sizeDelta.y;
                myRect.sizeDelta = new Vector2(xSize, ySize);
            }
        }
    }
}
