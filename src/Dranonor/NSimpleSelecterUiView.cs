/*
 * Turns UI Submit, Select and Deselect events into virtual hooks plus Action callbacks. In the
 * editor, Reset fills in the EventTrigger and Selectable, adding them when missing. Awake
 * registers one EventTrigger entry per event. Each entry's handler first calls the overridable
 * OnSubmit, OnSelect or OnDeSelect, then invokes the matching Action if it is set.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Dranonor
{
    public class NSimpleSelecterUiView:MonoBehaviour
    {
        [SerializeField]
        protected EventTrigger eventTrigger;
        public Selectable selectable;

        public Action OnSubmitAction;
        public Action OnSelectAction;
        public Action OnDeSelectAction;

        // スクリプトが追加された時の処理 
        private void Reset()
        {
            OnReset();
        }

        /// <summary>
        /// Reset runs only in the editor, so eventTrigger and selectable must already be serialized
        /// on the object when Awake runs.
        /// </summary>
        public virtual void OnReset()
        {
            eventTrigger = GetComponent<EventTrigger>();
            if (eventTrigger == null)
            {
                eventTrigger = gameObject.AddComponent<EventTrigger>();
            }
            selectable = GetComponent<Selectable>();
            if (selectable == null)
            {
                selectable = gameObject.AddComponent<Selectable>();
            }
        }

        /// <summary>
        /// True only when this GameObject is the EventSystem's current selection.
        /// </summary>
        public bool IsSelected => EventSystem.current.currentSelectedGameObject == gameObject;

        /// <summary>
        /// 初期化
        /// </summary>
        private void Awake()
        {
            OnAwake();
        }

        /// <summary>
        /// Overrides must call base to keep the three registrations. Entries are appended, so
        /// triggers set in the inspector stay alongside them.
        /// </summary>
        public virtual void OnAwake()
        {
            //EventTrigger Aタイプ
            EventTrigger.Entry submitEntry = new EventTrigger.Entry();
            submitEntry.eventID = EventTriggerType.Submit;
            submitEntry.callback.AddListener(SubmitEventData);
            eventTrigger.triggers.Add(submitEntry);

            EventTrigger.Entry selectEntry = new EventTrigger.Entry();
            selectEntry.eventID = EventTriggerType.Select;
            selectEntry.callback.AddListener(SelectEventData);
            eventTrigger.triggers.Add(selectEntry);

            EventTrigger.Entry deselectEntry = new EventTrigger.Entry();
            deselectEntry.eventID = EventTriggerType.Deselect;
            deselectEntry.callback.AddListener(DeSelectEventData);
            eventTrigger.triggers.Add(deselectEntry);
        }

        /// <summary>
        /// 遷移先操作を変更
        /// </summary>
        public void SetNavigate(Navigation navigation)
        {
            // Replaces the whole Navigation struct, including its mode and explicit neighbours.
            selectable.navigation = navigation;
        }

        private void SubmitEventData(BaseEventData eventData)
        {
            // The override runs before the Action, so subclass state is updated before outside
            // listeners see the event.
            OnSubmit();
            OnSubmitAction?.Invoke();
        }

        private void SelectEventData(BaseEventData eventData)
        {
            OnSelect();
            OnSelectAction?.Invoke();
        }

        public void DeSelectEventData(BaseEventData eventData)
        {
            OnDeSelect();
            OnDeSelectAction?.Invoke();
        }

        public virtual void OnSubmit()
        {
        }

        public virtual void OnSelect()
        {
        }

        public virtual void OnDeSelect()
        {
        }

    }

}
