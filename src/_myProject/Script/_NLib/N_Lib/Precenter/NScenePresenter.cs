/*
 * Base for presenter components; Get finds the nearest presenter of type T on the target or its
 * ancestors and throws if none is attached.
 */
using System;
using UnityEngine;

namespace _myProject.Script._NLib.N_Lib.Precenter
{
	public abstract class NScenePresenter : MonoBehaviour
	{
		/// <summary>
		/// Viewをコード的にInstaiate辺で生成してマッチングするときに渡す初回の処理
		/// </summary>
		public abstract void Initialize();

		/// <summary>
		/// 親のPresenterを取得
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public static T Get<T>(MonoBehaviour target) where T : NScenePresenter
		{
			// GetComponentInParent checks the target's own GameObject first, then its parents.
			var presenter = target.GetComponentInParent<T>();
			if (presenter == null)
			{
				throw new Exception(typeof(T).Name + "がアタッチされていません");
			}

			return presenter;
		}
	}
}
