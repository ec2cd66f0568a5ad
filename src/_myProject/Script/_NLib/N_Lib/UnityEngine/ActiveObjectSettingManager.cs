/*
 * Calls SetActiveObjectData on each ActiveObjectSetting in the list, so one call restores all
 * their saved states in list order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace _myProject.Script._NLib.N_Lib.UnityEngine
{
	/// <summary>
	/// オブジェクトの状態を記憶して復元する機能
	/// </summary>
	public class ActiveObjectSettingManager : MonoBehaviour
	{
		public string name = "";
		public List<ActiveObjectSetting> activeObjectSettings;

		public void SetActiveObjectData()
		{
			foreach (var activeObjectSetting in activeObjectSettings)
			{
				activeObjectSetting.SetActiveObjectData();
			}
		}
	}
}
