/*
 * Converts the mouse's screen position into local coordinates of the canvas's RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dranonor.Extensions.UnityEngine.UI
{
  public static class CanvasExtensions
  {
    /// <summary>
    /// キャンバス上のカーソル位置を取得
    /// </summary>
    public static Vector2 GetCursorPosition(this Canvas canvas)
    {
      Vector2 pos;
      // Screen Space - Overlay canvases need a null camera for this conversion; other modes use
      // the canvas's world camera.
      Camera eventCamera = canvas.renderMode == RenderMode.ScreenSpaceOverlay
          ? null
          : canvas.worldCamera;
      RectTransformUtility.ScreenPointToLocalPointInRectangle
          (
              canvas.transform as RectTransform,Input.mousePosition,
              eventCamera, out pos
          );
      return pos;
    }
  }
}
