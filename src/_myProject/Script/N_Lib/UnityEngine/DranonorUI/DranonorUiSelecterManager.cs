/*
 * Links a list of selecters into a vertical or horizontal navigation chain on Awake and reports
 * which one the EventSystem currently has selected. Disable records each item's interactable state
 * before turning it off, and Enable restores those states.
 */
using Dranonor.Extensions.UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace _myProject.Script.N_Lib.UnityEngine.DranonorUI
{
	public class DranonorUiSelecterManager : MonoBehaviour
	{
		public List<DranonorUiSelecter> uiSelecters;
		public bool b横Flg = false;
		public bool loopFlg = true;

		private void Awake()
		{
			SettingNavigation();
		}

		/// <summary>
		/// Null when nothing is selected or the selected object is not in the list.
		/// </summary>
		public DranonorUiSelecter CurrentSelecter => uiSelecters.FirstOrDefault((x) => x.gameObject == EventSystem.current.currentSelectedGameObject);

		public string CurrentID
		{
			get
			{
				var current = CurrentSelecter;
				if (current == null)
				{
					return "";
				}
				return current.ID;
			}
		}

		public void SettingNavigation()
		{
			for (var i = 0; i < uiSelecters.Count; i++)
			{
				// With 3 items and looping on, item 0 links up to item 2 and item 2 links down to
				// item 0; with looping off, the end items link to themselves.
				var jUp = i - 1;
				if (jUp < 0)
				{
					jUp = 0;
					if (loopFlg)
						jUp = uiSelecters.Count - 1;
				}

				var jDown = i + 1;
				if (jDown >= uiSelecters.Count)
				{
					jDown = uiSelecters.Count - 1;
					if (loopFlg)
						jDown = 0;
				}

				// When b横Flg is set, the same neighbours become left and right instead of up and
				// down.
				if (b横Flg)
					uiSelecters[i].NavigationSetting(new SelectableExtension.SelectNavigationParam()
					{
						LeftObject = uiSelecters[jUp].Selectable,
						RightObject = uiSelecters[jDown].Selectable,
					});
				else
					uiSelecters[i].NavigationSetting(new SelectableExtension.SelectNavigationParam()
					{
						UpObject = uiSelecters[jUp].Selectable,
						DownObject = uiSelecters[jDown].Selectable,
					});
			}
		}

		Dictionary<DranonorUiSelecter,bool> _enableDictionary = new Dictionary<DranonorUiSelecter, bool>();

		public void Disable()
		{
			_enableDictionary = new Dictionary<DranonorUiSelecter, bool>();
			
			foreach (var uiSelecter in uiSelecters)
			{
				_enableDictionary.Add(uiSelecter, uiSelecter.Selectable.interactable);
				uiSelecter.Selectable.interactable = false;
			}
		}
		public void Enable()
		{
			foreach (var uiSelecter in uiSelecters)
			{
				// Items with no recorded state, as when Disable was never called, become
				// interactable.
				if (_enableDictionary.ContainsKey(uiSelecter))
				{
					uiSelecter.Selectable.interactable = _enableDictionary[uiSelecter];
				}
				else
				{
					uiSelecter.Selectable.interactable = true;
				}
			}
		}
	}
}
