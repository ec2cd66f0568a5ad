/*
 * Restores the active state of each descendant of target from a saved list. GetChildren walks the
 * hierarchy depth-first into _childObjects, and GetActiveObjectData rebuilds the saved list from
 * that walk.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace _myProject.Script._NLib.N_Lib.UnityEngine
{
	/// <summary>
	/// オブジェクトの状態を記憶して復元する機能
	/// </summary>
	public class ActiveObjectSetting : MonoBehaviour
	{
		public string name = "";
		public Transform target;
		[HideInInspector]
		public List<ActiveObjectData> activeObjectDatas = new List<ActiveObjectData>();

		private void Reset()
		{
			// Unity runs Reset when the component is added or reset in the Editor, so target
			// defaults to this object.
			target = transform;
		}

		[Serializable]
		public class ActiveObjectData
		{
			public GameObject gameObject;
			public bool active;
		}

		public void SetActiveObjectData()
		{
			GetChildrens();
			foreach (var activeObjectData in activeObjectDatas)
			{
				if (activeObjectData.gameObject != null)
				{
					activeObjectData.gameObject.SetActive(activeObjectData.active);
				}
			}
		}

		void GetActiveObjectData()
		{
			GetChildrens();
			activeObjectDatas = new List<ActiveObjectData>();
			foreach (var childObject in _childObjects)
			{
				activeObjectDatas.Add(new ActiveObjectData()
				{
					gameObject = childObject,
					active = childObject.activeSelf,
				});
			}
		}

		List<GameObject> _childObjects = new List<GameObject>();
		void GetChildrens()
		{
			GetChildren(target);
		}

		/// <summary>
		/// The walk is pre-order: a target with child A that holds B yields A, then B, and target
		/// itself is not added.
		/// </summary>
		void GetChildren(Transform parent)
		{
			var childCount = parent.childCount;
			for (var i = 0; i < childCount; i++)
			{
				var child = parent.GetChild(i);
				// _childObjects is never cleared, so each walk appends to what earlier walks
				// collected.
				_childObjects.Add(child.gameObject);
				GetChildren(child);
			}
		}
		/*	プレハブにアタッチすると空っぽに	*/
	}
}
