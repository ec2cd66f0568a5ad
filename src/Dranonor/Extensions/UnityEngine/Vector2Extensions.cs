/*
 * Vector2 helpers: angles in radians or degrees from the origin or toward a target, and a unit
 * direction to a target. They also check a point against the main camera's visible world area with
 * margins, rotate vectors, and test input for four directions within a tolerance in degrees.
 */
using UnityEngine;

namespace Dranonor.Extensions.UnityEngine
{
  public static class Vector2Extensions
  {
    public static float GetRad( this Vector2 self ) //Atan2(y, x);
    {
      return Mathf.Atan2(self.y,self.x);
    }
    public static float GetAngle( this Vector2 self )
    {
      return Mathf.Atan2(self.y,self.x) *Mathf.Rad2Deg;
    }
    public static float GetRad( this Vector2 self, Vector2 target ) //Atan2(y, x);
    {
      Vector2 diff = target - self;
      return Mathf.Atan2(diff.y, diff.x);
    }
    public static float GetAngle( this Vector2 self, Vector2 target )
    {
      return self.GetRad(target) *Mathf.Rad2Deg;
    }
    public static Vector2 GetVector( this Vector2 self, Vector2 target )
    {
      // Cos and sin of the angle form a unit vector; when target equals self, Atan2(0,0) is 0, so
      // the result is (1,0).
      float angle = self.GetRad( target );//角
      return new Vector2( Mathf.Cos( angle ) , Mathf.Sin(angle) );
    }

    /// <summary>
    /// 画面外に出たかどうか
    /// </summary>
    public static bool IsInCamera(
        this Vector2 self
        , float gapTop = 0, float gapBtm = 0, float gapLeft = 0, float gapRight = 0
        )
    {
      // Limits come from the screen corners in world space, each moved inward by its gap; gapLeft
      // 1 moves the left limit one unit right.
      Vector2 lowLeft = Camera.main.ScreenToWorldPoint( new Vector2(0, 0) );
      Vector2 upperRight = Camera.main.ScreenToWorldPoint( new Vector2( Screen.width, Screen.height) );
      if ( self.x < lowLeft.x + gapLeft )
      {
        return false;
      }
      if ( self.x > upperRight.x - gapRight )
      {
        return false;
      }
      if ( self.y < lowLeft.y + gapBtm )
      {
        return false;
      }
      if ( self.y > upperRight.y - gapTop )
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// 回転
    /// </summary>
    public static Vector2 RotateVector2( this Vector2 self, float degrees )
    {
      float rad = degrees * Mathf.Deg2Rad;
      float s = Mathf.Sin(rad), c = Mathf.Cos(rad);
      float x = self.x, y = self.y;

      // x and y were cached because self.x is overwritten first; rotating (1,0) by 90 gives about
      // (0,1).
      self.x = c * x - s * y;
      self.y = s * x + c * y;

      return self;
    }

    /// <summary>
    /// 入力方向チェック
    /// </summary>
    public static bool UpCheck( this Vector2 self, float 入力角度 = 30 )
    {
      // Both components under 0.1 count as neutral input and match no direction.
      if ( Mathf.Abs(self.x) < 0.1f && Mathf.Abs(self.y) < 0.1f )
      {
        return false;
      }

      double angle = self.GetRad() * 180 / System.Math.PI;
      // With the default 30, only angles strictly between 60 and 120 degrees pass, so exactly 60
      // fails.
      return angle > 90 - 入力角度 && angle < 90 + 入力角度;
    }
    public static bool RightCheck( this Vector2 self, float 入力角度 = 30 )
    {
      if ( Mathf.Abs(self.x) < 0.1f && Mathf.Abs(self.y) < 0.1f )
      {
        return false;
      }

      double angle = self.GetRad() * 180 / System.Math.PI;
      // Right is the band around 0 degrees; with 30, angles strictly between -30 and 30 pass.
      return angle > 0 - 入力角度 && angle < 0 + 入力角度;
    }
    public static bool DownCheck( this Vector2 self, float 入力角度 = 30 )
    {
      if ( Mathf.Abs(self.x) < 0.1f && Mathf.Abs(self.y) < 0.1f )
      {
        return false;
      }

      double angle = self.GetRad() * 180 / System.Math.PI;
      // Down is the band around -90; with 30, angles strictly between -120 and -60 pass.
      return angle > -90 - 入力角度 && angle < -90 + 入力角度;
    }
    public static bool LeftCheck( this Vector2 self, float 入力角度 = 30 )
    {
      if ( Mathf.Abs(self.x) < 0.1f && Mathf.Abs(self.y) < 0.1f )
      {
        return false;
      }

      double angle = self.GetRad() * 180 / System.Math.PI;
      // Angles wrap at ±180, so left needs either end: with 30, above 150 or below -150.
      return angle > 180 - 入力角度 || angle < -180 + 入力角度;
    }
  }
}
