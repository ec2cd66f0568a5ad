/*
 * Size and position helpers for RectTransform. Width and height read and write sizeDelta, which
 * equals the rect size only when the anchors coincide. GetCanvasAnchoredPostion accumulates
 * anchored positions up the chain of parents, and GetUIPositionDelta subtracts two of those sums.
 * GetMatchAnchoredPostion, MatchPositionTo and DoAnchoredPosTo convert the destination's position
 * into the parent's local space, so that self can be placed on it or tweened onto it.
 */
using UnityEngine;

namespace Dranonor.Extensions.UnityEngine.UI
{
    public static class RectTransformExtension
    {
        /// <summary>
        /// 横幅を取得します
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static float GetWidth(this RectTransform self)
        {
            return self.sizeDelta.x;
        }

        /// <summary>
        /// 縦幅を取得します
        /// </summary>
        public static float GetHeight(this RectTransform self)
        {
            return self.sizeDelta.y;
        }

        /// <summary>
        /// 横幅を変更します
        /// </summary>
        public static void SetWidth(this RectTransform self, float width)
        {
            var size = self.sizeDelta;
            size.x = width;
            self.sizeDelta = size;
        }

        /// <summary>
        /// 縦幅を変更します
        /// </summary>
        public static void SetHeight(this RectTransform self, float height)
        {
            var size = self.sizeDelta;
            size.y = height;
            self.sizeDelta = size;
        }

        /// <summary>
        /// サイズを変更します
        /// </summary>
        public static void SetSize(this RectTransform self, float width, float height)
        {
            self.sizeDelta = new Vector2(width, height);
        }

        /// <summary>
        ///  キャンバスを基準した絶対座標を返します
        /// </summary>
        /// <returns></returns>
        public static Vector2 GetCanvasAnchoredPostion(this RectTransform self)
        {
            Vector2 pos = self.anchoredPosition;
            // At each parent, the running position is scaled by that parent's localScale and then
            // the parent's own anchoredPosition is added. For example, a child at (10,0) under a
            // parent at (100,0) with scale 2 gives 10×2 + 100 = 120. Rotation and pivot are not
            // applied, and the walk stops at the first parent without a RectTransform.
            for (var parent = self.transform.parent as RectTransform; parent != null; parent = parent.transform.parent as RectTransform)
            {
                pos = Vector2.Scale(pos, parent.transform.localScale) + parent.anchoredPosition;
            }

            return pos;
        }

        /// <summary>
        /// AのUI座標をもとにした、BのUI座標　差分を返します
        /// </summary>
        /// <returns></returns>
        public static Vector2 GetUIPositionDelta(RectTransform aRect, RectTransform bRect)
        {
            Vector2 A = aRect.GetCanvasAnchoredPostion();
            Vector2 B = bRect.GetCanvasAnchoredPostion();
            // A positive x means A lies to the right of B in these summed coordinates.
            return A - B;
        }

        /// <summary>
        /// UI座標を移動先に合わせます
        /// </summary>
        public static void MatchPositionTo(this RectTransform self, RectTransform destination)
        {
            self.anchoredPosition = self.GetMatchAnchoredPostion(destination);
        }




        /// <summary>
        /// UI座標を移動先に合わせた際のanchoredPositionを求めます
        /// </summary>
        public static Vector2 GetMatchAnchoredPostion(this RectTransform self, RectTransform destination)
        {

            var globalPos = destination.position;
            Vector2 anchoredPosition;
            // With a null camera, the destination's world position is read as a screen point,
            // which matches a Screen Space – Overlay canvas. The result is relative to the
            // parent's pivot, so it equals anchoredPosition when self's anchors sit at that pivot.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                self.parent as RectTransform, globalPos, null, out anchoredPosition);

            return anchoredPosition;
        }

        /// <summary>
        /// UI座標を移動先に合わせます
        /// </summary>
        public static DG.Tweening.Core.TweenerCore<Vector2, Vector2, DG.Tweening.Plugins.Options.VectorOptions> DoAnchoredPosTo(this RectTransform self, RectTransform destination,float time,Vector2? zure = null)
        {
            // The offset zure defaults to zero and is added after the conversion, in the parent's
            // local units. For example, (0,50) makes the tween end 50 units above the destination.
            zure ??= Vector2.zero;
            var globalPos = destination.position;
            Vector2 anchoredPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                self.parent as RectTransform, globalPos, null, out anchoredPosition);

            anchoredPosition += zure.Value;

            // The target is fixed here, so if the destination moves during the tween, the tween
            // does not follow it.
            return DG.Tweening.DOTweenModuleUI.DOAnchorPos(self, anchoredPosition, time);
        }


    }

}
