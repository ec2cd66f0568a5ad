/*
 * Lends out instances of one prefab and creates new ones only when no pooled instance is free; an
 * instance counts as free while its GameObject is inactive, so activation state is the only record
 * of a loan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DSystem.Pool
{
	/// <summary>
	/// プールオブジェクトの生成
	/// </summary>
	/// <typeparam name="T">プールされる側の型</typeparam>
	public class PoolObject<T> where T : MonoBehaviour, IPoolObjectEventHandler
	{
		T origin;
		Transform root;
		bool positionStays;

		/// <summary>
		/// Counts entries on loan (active and not destroyed), not the size of the list.
		/// </summary>
		public int PoolCount => pool.Count(UseObjectPredicate);

		List<T> pool = new List<T>();

		public PoolObject(T origin, Transform root = null, bool positionStays = false)
		{
			// プールする対象
			this.origin = origin;

			// 親情報
			this.root = root;

			// 親変更時にTransform：値を再度計算させるか
			this.positionStays = positionStays;
		}

		/// <summary>
		/// プール操作(貸し出し)
		/// </summary>
		/// <returns>プールされたオブジェクト</returns>
		public T Get()
		{
			// A destroyed entry also passes this test, and since it compares equal to null, the
			// branch below then creates a fresh instance instead of reusing it.
			var obj = pool.FirstOrDefault(UnUseObjectPredicate);
			if (obj == null)
			{
				obj = UnityEngine.Object.Instantiate<T>(origin, root, positionStays);
				pool.Add(obj);
			}

			obj.gameObject.SetActive(true);
			var poolMonoBehaviour = obj as PoolMonoBehaviour;
			if (poolMonoBehaviour != null)
			{
				poolMonoBehaviour.Initialize();
				poolMonoBehaviour.onInitializedAction?.Invoke();
			}

			return obj;
		}

		/// <summary>
		/// プール操作(オブジェクトを返してもらう)
		/// </summary>
		/// <param name="target">返却されるオブジェクト</param>
		public void Release(T target)
		{
			// Only instances created by this pool may come back; anything else throws.
			if (!pool.Exists((x) => x == target))
			{
				throw new Exception(target.name + " は対象外です");
			}

			target.gameObject.SetActive(false);
			var poolMonoBehaviour = target as PoolMonoBehaviour;
			if (poolMonoBehaviour != null)
			{
				poolMonoBehaviour.Release();
				poolMonoBehaviour.onReleasedAction?.Invoke();
			}
		}

		bool UnUseObjectPredicate(T x)
		{
			return x == null ||
			       !x.gameObject.activeSelf;
		}


		bool UseObjectPredicate(T x)
		{
			return x != null &&
			       x.gameObject.activeSelf;
		}
	}
}
