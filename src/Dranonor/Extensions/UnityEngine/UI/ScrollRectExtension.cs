/*
 * Scrolls a vertical ScrollRect so that a child item comes into view. ScrollToCore works out a
 * verticalNormalizedPosition that lines the item's top (align 1), bottom (0) or middle (0.5) up
 * with the viewport, clamps it to 0–1, applies it and returns it. MoveScroll, used by
 * ScrollToBeAuto, scrolls only when the item lies outside the visible band, choosing top or bottom
 * alignment. When the content is not taller than the viewport, nothing scrolls.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dranonor.Extensions.UnityEngine.UI
{
    public static class ScrollRectExtension
    {
        /// <summary>
        /// スクロールビューをオートスクロールさせます
        /// 上部の時は上部に、下部の時は下部にスクロールさせます
        /// </summary>
        /// <returns>常に0が返ります</returns>
        public static float ScrollToBeAuto(this ScrollRect scrollRect, GameObject go, VerticalLayoutGroup vGrp = null)
        {
            return MoveScroll(scrollRect, go, vGrp);
        }

        /// <summary>
        /// スクロールビューを最下部にスクロールさせます
        /// </summary>
        /// <param name="go">最下部の位置の基準になる対象のオブジェクト</param>
        public static float ScrollToBeBottom(this ScrollRect scrollRect, GameObject go,VerticalLayoutGroup vGrp = null)
        {
            return ScrollToCore(scrollRect, go, 0f, vGrp);
        }

        /// <summary>
        /// スクロールビューを最上部にスクロールさせます
        /// </summary>
        /// <param name="go">最上部の位置の基準になる対象のオブジェクト</param>
        public static float ScrollToBeTop(this ScrollRect scrollRect, GameObject go,VerticalLayoutGroup vGrp = null)
        {
            return ScrollToCore(scrollRect, go, 1f, vGrp);
        }

        /// <summary>
        /// 中央寄せ移動を行います
        /// </summary>
        /// <param name="scrollRect"></param>
        /// <param name="go"></param>
        /// <returns></returns>
        public static float CenteringMove(this ScrollRect scrollRect, GameObject go)
        {
            // No layout group is passed, so padding never shifts the centred position.
            return ScrollToCore(scrollRect, go, 0.5f);
        }

        /// <summary>
        /// スクロール移動
        /// </summary>
        /// <param name="scrollRect"></param>
        /// <param name="go"></param>
        /// <returns></returns>
        static float MoveScroll(ScrollRect scrollRect, GameObject go,VerticalLayoutGroup vGrp = null)
        {
            // The visible band, measured downward from the content's top, is pos to pos +
            // viewportHeight. For example, with content 1000, viewport 400 and normalized position
            // 0.5, pos = 0.5×600 = 300. An item whose bottom edge is 750 deep scrolls to the
            // bottom, one at 250 scrolls to the top, and one at 500 stays put.
            var transform = go.transform.GetComponent<RectTransform>();

            // スクロールビューのコンテンツ領域の高さを取得
            var contentHeight = scrollRect.content.rect.height;
            // スクロールビューのビューポート（表示領域）の高さを取得
            var viewportHeight = scrollRect.viewport.rect.height;

            // スクロール可能かどうか、ビューポートの高さが、内容よりも高い場合はスクロール不可
            if (contentHeight < viewportHeight) return 0f;

            // スクロール可能な高さを取得
            var scroolableHeight = contentHeight - viewportHeight;

            // 現在のスクロールの経度を獲得
            var pos = (1 - scrollRect.verticalNormalizedPosition) * scroolableHeight;

            // Y座標取得
            var posY = -GetPosY(transform);

            // With a layout group, the item's depth is reduced by the top padding and the visible
            // height by the bottom padding before the two range checks.
            if (vGrp!=null)
            {
                posY += -vGrp.padding.top;
                viewportHeight += -vGrp.padding.bottom;
            }

            if (posY <= pos) scrollRect.ScrollToBeTop(go);
            if (posY >= viewportHeight + pos) scrollRect.ScrollToBeBottom(go, vGrp);

            return 0f;
        }

        /// <summary>
        /// スクロール移動 関数の中核
        /// </summary>
        /// <param name="scrollRect"></param>
        /// <param name="go"></param>
        /// <param name="align">align=1:上端 0:下端</param>
        /// <returns></returns>
        static float ScrollToCore(ScrollRect scrollRect, GameObject go, float align,VerticalLayoutGroup vGrp = null)
        {
            // With the content's pivot at its top, pos is the item's top edge (align 1) or bottom
            // edge (align 0) measured from the content's bottom. For example, content 1000,
            // viewport 400 and a 100-high item whose bottom is 300 deep give pos 800, offset 400
            // and a result of 400/600 ≈ 0.667.
            var transform = go.transform.GetComponent<RectTransform>();

            // スクロールビューのコンテンツ領域の高さを取得
            var contentHeight = scrollRect.content.rect.height;
            // スクロールビューのビューポート（表示領域）の高さを取得
            var viewportHeight = scrollRect.viewport.rect.height;

            // スクロール可能かどうか、ビューポートの高さが、内容よりも高い場合はスクロール不可
            if (contentHeight <= viewportHeight) return 0f;

            // 画面上部に主役を持ってくるように
            var pos = contentHeight + GetPosY(transform) + transform.rect.height * align;

            // Top padding is added only for align 1; for any other align the bottom padding is
            // subtracted, so the padding gap stays visible.
            if (vGrp != null)
            {
                pos += align == 1f ? vGrp.padding.top : -vGrp.padding.bottom;
            }

            // 中央寄せにするための位置調整を計算
            var offsetPos = viewportHeight * align;
            // スクロール位置を 0～1 に調整
            var result = (pos - offsetPos) / (contentHeight - viewportHeight);
            // Clamping keeps items near either end of the content from asking for an impossible
            // scroll position.
            result = Mathf.Clamp(result, 0f, 1f);
            scrollRect.verticalNormalizedPosition = result;

            return result;
        }

        /// <summary>
        /// 縦位置を取得
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        static float GetPosY(RectTransform transform)
        {
            // Returns the y of the item's bottom edge in the content's local space: the pivot's
            // local y plus rect.y, the bottom offset from the pivot.
            return transform.localPosition.y + transform.rect.y;
        }

    }

}
