/*
 * GameObject helpers. They cast 2D rays drawn in the Scene view and search descendants by exact or
 * partial name. They also list or destroy direct children, set a layer over a whole subtree, and
 * give the 2D angle toward another object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dranonor.Extensions.UnityEngine
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// Seconds each debug ray stays visible.
		/// </summary>
		const float RayDisplayTime = 0.2f;//Rayの表示時間

		/// <summary>
		/// Rayを出して色付きでDrawしてくれるらしい
		/// </summary>
		public static RaycastHit2D RaycastAndDraw( this GameObject self, float plusX, float plusY, Vector2 direction, float maxDistance, int layerMask )
		{
			// The cast starts from the object's position shifted by plusX and plusY; the
			// conversion to Vector2 drops z.
			Vector2 pos = self.transform.position;
			pos.x += plusX;
			pos.y += plusY;
			RaycastHit2D raycast = Physics2D.Raycast( pos, direction, maxDistance, layerMask );
			if ( raycast.collider )
			{
				// A hit draws a blue ray ending at the hit point; a miss draws a green ray of the
				// full maxDistance.
				Debug.DrawRay( pos, raycast.point - pos, Color.blue, RayDisplayTime );
			}
			else
			{                        
				Debug.DrawRay( pos, direction * maxDistance, Color.green, RayDisplayTime );
			}
			return raycast;
		}

		/// <summary>
		/// 子階層のゲームオブジェクトを探す
		/// </summary>
		/// <remarks>
		/// 引数で渡した名前と一致する名前のゲームオブジェクトが2つ以上あった場合は
		/// 一番最初に見つかったゲームオブジェクトを返す
		/// </remarks>
		public static GameObject FindDeep( this GameObject self, string name, bool includeInactive = false )
		{
			// GetComponentsInChildren includes self, so self can match too; inactive objects are
			// searched only when includeInactive is true.
			foreach ( var child in self.GetComponentsInChildren<Transform>(includeInactive) )
			{
				// NOTE: 文字列の比較で、Equalsを使わないのは、Unity2018では'=='を使う方が早いって噂があるから
				if ( child.name == name )
				{
					return child.gameObject;
				}
			}

			return null;
		}

		/// <summary>
		/// 子階層のゲームオブジェクトを探す
		/// </summary>
		/// <remarks>
		/// 引数で渡した文字列を名前に含むゲームオブジェクトをすべて
		/// リストに格納して返す
		/// </remarks>
		public static List<GameObject> FindDeepIndexOf( this GameObject self, string name, bool includeInactive = false )
		{
			var list = new List<GameObject>();
			foreach ( var child in self.GetComponentsInChildren<Transform>(includeInactive) )
			{
				// A case-sensitive substring test: "Enemy" matches "Enemy_01" and "BigEnemy" but
				// not "enemy".
				if ( child.name.IndexOf(name) != -1 )
				{
					list.Add(child.gameObject);
				}
			}

			return list;
		}

		public static Transform[] GetChildren( this GameObject parent )
		{
			// Only direct children are gathered, in sibling order.
			Transform[] children = new Transform[ parent.transform.childCount ];
			for ( int i = 0 ; i < children.Length ; i++ )
			{
				children[ i ] = parent.transform.GetChild(i);
			}
			return children;
		}

		public static List<T> GetComponentList<T>( this GameObject self ) => new List<T>( self.GetComponentsInChildren<T>() );

		public static void DestroyChildObject( this GameObject self )
		{
			int childCount = self.transform.childCount;
			// The count is read once and Destroy is deferred to the end of the frame, so
			// GetChild(i) still sees every child during the loop.
			for ( int i = 0 ; i < childCount; i++ )
			{
				Object.Destroy( self.transform.GetChild(i).gameObject );
			}
		}

		/// <summary>
		/// 自身にアタッチされているレイヤーマスクを子オブジェクトも含めて一様に差し替えます
		/// </summary>
		public static void SetLayerChildrens( this GameObject self, int layerNo )
		{
			self.layer = layerNo;
			// Recursion gives the layer to every descendant, not only direct children.
			foreach ( Transform n in self.transform )
			{
				SetLayerChildrens(n.gameObject, layerNo);
			}
		}

		/// <summary>
		/// ２次元の角度を取得
		/// </summary>
		public static float GetAngle2D( this GameObject self, GameObject target )
		{
			Vector2 temp = target.transform.position - self.transform.position;
			// Degrees counterclockwise from +x, in -180..180; a target straight above gives 90.
			return Mathf.Atan2(temp.y, temp.x) * Mathf.Rad2Deg;
		}
	}
}
