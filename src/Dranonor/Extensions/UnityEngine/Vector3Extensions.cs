using UnityEngine;

namespace Dranonor.Extensions.UnityEngine
{
	public static class Vector3Extensions
	{
		/// <summary>
		/// ワールド座標を、Canvasのレンダリングモードが「Screen Space - Overlay」のRectTransformのAnchoredPosition値に変換する。
		/// </summary>
		/// <param name="position">ワールド座標</param>
		public static Vector2 ToScreenPositionCaseScreenSpaceOverlay( this Vector3 position )
		{
			return position.ToScreenPositionCaseScreenSpaceOverlay(Camera.main);
		}

		/// <summary>
		/// ワールド座標を、Canvasのレンダリングモードが「Screen Space - Overlay」のRectTransformのAnchoredPosition値に変換する。
		/// </summary>
		/// <param name="position">ワールド座標</param>
		/// <param name="camera">座標変換に必要なカメラ</param>
		public static Vector2 ToScreenPositionCaseScreenSpaceOverlay( this Vector3 position, Camera camera )
		{
			// Screen pixels measured from the bottom-left corner.
			return RectTransformUtility.WorldToScreenPoint(camera, position);
		}

		/// <summary>
		/// ワールド座標を、Canvasのレンダリングモードが「Screen Space - Camera」のRectTransformのAnchoredPosition値に変換する。
		/// </summary>
		/// <param name="position">ワールド座標</param>
		/// <param name="canvas">座標変換に必要なキャンバス</param>
		public static Vector2 ToScreenPositionCaseScreenSpaceCamera( this Vector3 position, Canvas canvas )
		{
			// Camera.main serves as both UI camera and world camera here.
			return position.ToScreenPositionCaseScreenSpaceCamera(canvas, Camera.main);
		}

		/// <summary>
		/// ワールド座標を、Canvasのレンダリングモードが「Screen Space - Camera」のRectTransformのAnchoredPosition値に変換する。
		/// </summary>
		/// <param name="position">ワールド座標</param>
		/// <param name="canvas">座標変換に必要なキャンバス</param>
		/// <param name="uiCamera">座標変換に必要なUI用カメラ</param>
		public static Vector2 ToScreenPositionCaseScreenSpaceCamera( this Vector3 position, Canvas canvas, Camera uiCamera )
		{
			return position.ToScreenPositionCaseScreenSpaceCamera(canvas, uiCamera, Camera.main);
		}

		/// <summary>
		/// ワールド座標を、Canvasのレンダリングモードが「Screen Space - Camera」のRectTransformのAnchoredPosition値に変換する。
		/// </summary>
		/// <param name="position">ワールド座標</param>
		/// <param name="canvas">座標変換に必要なキャンバス</param>
		/// <param name="uiCamera">座標変換に必要なUI用カメラ</param>
		/// <param name="worldCamera">座標変換に必要なワールド用カメラ</param>
		public static Vector2 ToScreenPositionCaseScreenSpaceCamera( this Vector3 position, Canvas canvas, Camera uiCamera, Camera worldCamera )
		{
			// World to screen pixels with the world camera, then screen to the canvas's local
			// space with the UI camera. The result is relative to the canvas pivot.
			Vector2 worldScreenPoint = RectTransformUtility.WorldToScreenPoint(worldCamera, position);
			Vector2 uguiPos = Vector2.zero;
			// The success flag is not checked, and uguiPos comes back whatever it returns.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), worldScreenPoint, uiCamera, out uguiPos);
			return uguiPos;
		}

		public static Vector3 Clone( this Vector3 vec )
		{
			return new Vector3(vec.x, vec.y, vec.z);
		}

		/// <summary>
		/// x座標を変更したVectorを作成
		/// </summary>
		public static Vector3 SetX( this Vector3 vec, float x )
		{
			// Returns a new vector. For transform.position, the result must be assigned back.
			return new Vector3(x, vec.y, vec.z);
		}

		/// <summary>
		/// y座標を変更したVectorを作成
		/// </summary>
		public static Vector3 SetY( this Vector3 vec, float y )
		{
			return new Vector3(vec.x, y, vec.z);
		}

		/// <summary>
		/// z座標を変更したVectorを作成
		/// </summary>
		public static Vector3 SetZ( this Vector3 vec, float z )
		{
			return new Vector3(vec.x, vec.y, z);
		}

		/// <summary>
		/// Vector3同士を足す
		/// </summary>
		public static Vector3 AddValue( this Vector3 self, Vector3 addValue )
		{
			return new Vector3( self.x + addValue.x, self.y + addValue.y, self.z + addValue.z );
		}
	}
}
