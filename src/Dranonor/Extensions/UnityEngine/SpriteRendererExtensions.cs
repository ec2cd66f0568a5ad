/*
 * Sets a SpriteRenderer's alpha through NColor.ChangeAlpha. It also computes the sprite's size in
 * world units from its pixel rect, pixels per unit and the transform's lossy scale.
 */
using UnityEngine;

namespace Dranonor.Extensions.UnityEngine
{
  public static class SpriteRendererExtensions
  {
    /// <summary>
    /// Alphaの設定
    /// </summary>
    public static void SetAlpha( this SpriteRenderer self, float alpha )
    {
      self.color = NColor.ChangeAlpha( self.color, alpha );
    }

    /// <summary>
    /// 表示サイズ(ユニット単位)の取得
    /// </summary>
    public static Vector2 GetSpriteUnitSize( this SpriteRenderer self )
    {
      // Example: 200 px wide at 100 pixels per unit with lossy x scale 2 gives 4 units.
      return Vector2.Scale(
            self.sprite.rect.size / self.sprite.pixelsPerUnit,
            self.transform.lossyScale
            );
    }
  }
}
