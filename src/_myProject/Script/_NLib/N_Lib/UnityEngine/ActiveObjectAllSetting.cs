/*
 * Stores named snapshots of GameObject active states and reapplies the first snapshot on Awake;
 * each snapshot entry pairs a GameObject with the activeSelf value to restore.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace _myProject.Script._NLib.N_Lib.UnityEngine
{
	/// <summary>
	/// オブジェクトの状態を記憶して復元する機能(各UIたくさんあるとき用)
	/// </summary>
	public class ActiveObjectAllSetting : MonoBehaviour
	{
		public List<ActiveObjectAllSettingData> allSettingDatas = new List<ActiveObjectAllSettingData>();

		private void Awake()
		{
			// Only entry 0 is applied automatically; the other entries need an explicit
			// SetActiveObjectData call.
			if (allSettingDatas.Count > 0)
				allSettingDatas[0].SetActiveObjectData();
		}
	}

	[Serializable]
	public class ActiveObjectAllSettingData
	{
		public string name;
		[HideInInspector]
		public List<ActiveObjectSetting.ActiveObjectData> activeObjectDatas = new List<ActiveObjectSetting.ActiveObjectData>();

		public void SetActiveObjectData()
		{
			foreach (var activeObjectData in activeObjectDatas)
			{
				// Entries whose object was destroyed or never assigned are skipped.
				if (activeObjectData.gameObject != null)
				{
					activeObjectData.gameObject.SetActive(activeObjectData.active);
				}
			}
		}

		void GetActiveObjectData()
		{
			activeObjectDatas = new List<ActiveObjectSetting.ActiveObjectData>();
			// FindObjectsOfTypeAll also returns inactive objects and loaded assets, so the
			// snapshot is not limited to the open scene.
			var resultsAlls = Resources.FindObjectsOfTypeAll<GameObject>();
			foreach (var resultsAll in resultsAlls)
			{
				activeObjectDatas.Add(new ActiveObjectSetting.ActiveObjectData()
				{
					gameObject = resultsAll,
					active = resultsAll.activeSelf,
				});	
			}
		}
		/*	プレハブにアタッチすると空っぽに	*/
	}
}
