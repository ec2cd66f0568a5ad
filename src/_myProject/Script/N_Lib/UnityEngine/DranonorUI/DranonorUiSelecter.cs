/*
 * Base for selectable UI items. It makes sure an EventTrigger and a Selectable exist on the
 * object, then routes select, deselect and submit events both to public Action fields and to
 * virtual hooks. Submit and pointer-down both count as a decision, but only while the Selectable
 * is interactable.
 */
using Dranonor.Extensions.UnityEngine.UI;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace _myProject.Script.N_Lib.UnityEngine.DranonorUI
{
	/// <summary>
	/// 選択状態、決定したときを判別できるクラス
	/// </summary>
	public abstract class DranonorUiSelecter : MonoBehaviour
	{
		[SerializeField]
		private string id;
		public string ID { get { return this.id; } }

		private bool _initialized = false;
		private EventTrigger _eventTrigger = null;
		private Selectable _selectable = null;
		/// <summary>
		/// Initializes lazily, so another component can read this before Awake has run.
		/// </summary>
		public Selectable Selectable
		{
			get
			{
				if (this._selectable != null)
				{
					return this._selectable;
				}
				this.Initialize();
				return this._selectable;
			}
		}

		void Initialize()
		{
			// The guard keeps trigger handlers from being registered twice when both Awake and the
			// getter run Initialize.
			if (this._initialized)
			{
				return;
			}

			// EventTrigger取得
			this._eventTrigger = base.GetComponent<EventTrigger>();
			if (this._eventTrigger == null)
			{
				this._eventTrigger = base.gameObject.AddComponent<EventTrigger>();
			}

			// Selectable取得
			this._selectable = base.GetComponent<Selectable>();
			if (this._selectable == null)
			{
				this._selectable = base.gameObject.AddComponent<Selectable>();
			}

			// 選択
			this._eventTrigger.AddEventAction(EventTriggerType.Select, (eventData) =>
			{
				// The Action field fires before the virtual hook; the same order holds for
				// deselect and submit.
				OnSelectAction?.Invoke();
				OnSelect();
			});

			// 決定
			this._eventTrigger.AddEventAction(EventTriggerType.Submit, (eventData) =>
			{
				Hantei();
			});

			// 決定
			this._eventTrigger.AddEventAction(EventTriggerType.PointerDown, (eventData) =>
			{
				Hantei();
			});

			// 選択解除
			this._eventTrigger.AddEventAction(EventTriggerType.Deselect, (eventData) =>
			{
				OnDeSelectAction?.Invoke();
				OnDeSelect();
			});

			this._initialized = true;
		}

		private void Awake()
		{
			Initialize();
		}

		public void NavigationSetting(SelectableExtension.SelectNavigationParam param)
		{
			Selectable.NavigationSetting(param);
		}

		public virtual void OnSelect()
		{
		}
		public virtual void OnSubmit()
		{
		}
		public virtual void OnDeSelect()
		{
		}

		public Action OnSelectAction;
		public Action OnSubmitAction;
		public Action OnDeSelectAction;

		/// <summary>
		/// Runs for both Submit and PointerDown, and does nothing while the Selectable is not
		/// interactable.
		/// </summary>
		void Hantei()
		{
			if (!Selectable.interactable)
			{
				return;
			}
			OnSubmitAction?.Invoke();
			OnSubmit();
		}
	}
}
