/*
 * Extensions for DOTween tweens. SetTargetId binds a tween to a GameObject by link, target and id,
 * first killing any running tween on that object with the same id. As a result, only the new tween
 * runs. MonoBehaviour overloads forward to their gameObject. DOLocalMoveAddX and DOLocalMoveAddY
 * tween one local axis by an amount relative to the current position.
 */
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening;
using UnityEngine;

namespace Dranonor.Extensions
{
  public static class NDoTweenExtension
  {
    public static T SetTargetId<T>( this T t, MonoBehaviour target, int id ) where T : Tween => t.SetTargetId( target.gameObject, id );

    public static T SetTargetId<T>( this T t, GameObject target, int id ) where T : Tween
    {
      // Kill runs before the new tween takes this target and id, so the new tween itself isn't
      // killed; false means killed tweens stop without jumping to their end values.
      DOTween.Kill( target, id, false );
      // SetLink ties the tween's lifetime to the GameObject, so destroying the object kills the
      // tween.
      t.SetLink( target );
      t.SetTarget( target );
      t.SetId( id );
      return t;
    }

    public static T SetTargetId<T>( this T t, MonoBehaviour target, string id ) where T : Tween => t.SetTargetId( target.gameObject, id );

    public static T SetTargetId<T>( this T t, GameObject target, string id ) where T : Tween
    {
      DOTween.Kill( target, id, false );
      t.SetLink( target );
      t.SetTarget( target );
      t.SetId( id );
      return t;
    }

    public static T SetTargetId<T>( this T t, MonoBehaviour target, object idObj ) where T : Tween => t.SetTargetId( target.gameObject, idObj );

    public static T SetTargetId<T>( this T t, GameObject target, object idObj ) where T : Tween
    {
      DOTween.Kill( target, idObj, false );
      t.SetLink( target );
      t.SetTarget( target );
      t.SetId( idObj );
      return t;
    }

    /* ローカル移動 */
    public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveAddX( this Transform target, float addValue, float duration, bool snapping = false )
    {
      // The end value is fixed now: x at 2 plus 3 gives 5, even if x changes before the tween
      // starts.
      float toValue = target.localPosition.x + addValue;
      var t = DOTween.To(() => target.localPosition, x => target.localPosition = x, new Vector3( toValue, 0, 0 ), duration);
      // AxisConstraint.X lets only x change, so the zero y and z in the end vector are ignored.
      t.SetOptions(AxisConstraint.X, snapping)
        .SetTarget(target);
      return t;
    }
    public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveAddY( this Transform target, float addValue, float duration, bool snapping = false )
    {
      float toValue = target.localPosition.y + addValue;
      // The Y constraint below leaves x and z alone, so their zeros in the end vector have no
      // effect.
      var t = DOTween.To(() => target.localPosition, x => target.localPosition = x, new Vector3( 0, toValue, 0 ), duration);
      t.SetOptions(AxisConstraint.Y, snapping)
        .SetTarget(target);
      return t;
    }
  }
}
