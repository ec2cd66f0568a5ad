// Stand-in for Unity's engine (UnityEngine.EventSystems): the event system, its handler interfaces, ExecuteEvents and
// EventTrigger. A pointer press fed by the host goes to the topmost raycast target and up to the first handler.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
            currentInputModule = eventSystem;
        }

        internal EventSystem currentInputModule { get; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        internal static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
        internal static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
        internal static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
        internal static readonly EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag((PointerEventData)d);
        internal static readonly EventFunction<ISelectHandler> selectHandler = (h, d) => h.OnSelect(d);
        internal static readonly EventFunction<IDeselectHandler> deselectHandler = (h, d) => h.OnDeselect(d);
        internal static readonly EventFunction<ISubmitHandler> submitHandler = (h, d) => h.OnSubmit(d);

        private static List<T> Handlers<T>(GameObject target) =>
            target == null || !target.activeInHierarchy
                ? new List<T>()
                : target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();

        /// <summary>Sends the event to every active handler on the object; true when one took it.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = Handlers<T>(target);
            // A handler that throws stops the remaining handlers here and the exception reaches
            // the caller; Unity catches the exception of each handler, logs it and goes on to the
            // next.
            foreach (var handler in handlers) functor(handler, eventData);
            return handlers.Count > 0;
        }

        /// <summary>Sends the event up from the object to the first one that handles it, and returns that one.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (var t = root != null ? root.transform : null; t != null; t = t.parent)
                if (Execute(t.gameObject, eventData, callbackFunction))
                    return t.gameObject;
            return null;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (var t = root != null ? root.transform : null; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0)
                    return t.gameObject;
            return null;
        }
    }

    public class EventSystem : UIBehaviour
    {
        private GameObject m_CurrentSelected;

        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject => m_CurrentSelected;

        protected override void OnEnable()
        {
            if (current == null) current = this;
        }

        protected override void OnDisable()
        {
            if (current == this) current = null;
        }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        /// <summary>Sends Deselect to the old selection and Select to the new one.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selected == m_CurrentSelected) return;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
        }

        /// <summary>The topmost active raycast target under the screen point: later in the hierarchy lies on top.</summary>
        internal static GameObject RaycastTop(Vector2 screenPoint)
        {
            GameObject top = null;
            int topOrder = int.MinValue;
            foreach (var scene in Engine.s.Scenes.ToList())
            {
                foreach (var root in scene.m_Roots.ToList())
                {
                    foreach (var go in Engine.Subtree(root))
                    {
                        var graphic = go.GetComponent<Graphic>();
                        if (graphic == null || !graphic.raycastTarget || !graphic.isActiveAndEnabled) continue;
                        var canvas = go.GetComponentInParent<Canvas>();
                        if (canvas == null || !canvas.isActiveAndEnabled) continue;
                        var camera = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
                        if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, screenPoint, camera)) continue;
                        // Only the canvas sortingOrder and the order of the walk rank hits in this
                        // stub, and a tie goes to the object found later; Unity's raycasters also
                        // weigh sorting layer, depth and distance, and include physics raycasters.
                        if (canvas.sortingOrder < topOrder) continue;
                        top = go;
                        topOrder = canvas.sortingOrder;
                    }
                }
            }
            return top;
        }

        /// <summary>A press at one point and a release at another, as the input module handles a mouse button.</summary>
        internal void Press(Vector2 down, Vector2 up)
        {
            var target = RaycastTop(down);
            var data = new PointerEventData(this) { position = down, pressPosition = down, rawPointerPress = target };
            if (ExecuteEvents.GetEventHandler<ISelectHandler>(target) != m_CurrentSelected)
                SetSelectedGameObject(null, data);
            var press = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler)
                        ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            data.pointerPress = press;
            // A drag in this stub is a single OnDrag at the release point, with no drag threshold;
            // Unity's input module also sends InitializePotentialDrag, BeginDrag, EndDrag and
            // Drop, and pointer enter and exit as the pointer moves.
            if (up != down)
            {
                data.position = up;
                ExecuteEvents.Execute(ExecuteEvents.GetEventHandler<IDragHandler>(target), data, ExecuteEvents.dragHandler);
            }
            ExecuteEvents.Execute(press, data, ExecuteEvents.pointerUpHandler);
            var release = ExecuteEvents.GetEventHandler<IPointerClickHandler>(RaycastTop(up));
            if (press != null && press == release)
                ExecuteEvents.Execute(press, data, ExecuteEvents.pointerClickHandler);
        }
    }

    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Drag = 5,
        Drop = 6,
        Scroll = 7,
        UpdateSelected = 8,
        Select = 9,
        Deselect = 10,
        Move = 11,
        InitializePotentialDrag = 12,
        BeginDrag = 13,
        EndDrag = 14,
        Submit = 15,
        Cancel = 16
    }

    /// <summary>
    /// Only six handler interfaces are implemented here, so entries for PointerEnter, PointerExit,
    /// Drag, Scroll, Move and the other types never fire; Unity's EventTrigger handles every
    /// EventTriggerType.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, ISelectHandler, IDeselectHandler, ISubmitHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField] private List<Entry> m_Delegates;

        public List<Entry> triggers
        {
            get => m_Delegates ??= new List<Entry>();
            set => m_Delegates = value;
        }

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var entry in triggers.ToList())
                if (entry.eventID == id)
                    entry.callback?.Invoke(eventData);
        }

        public virtual void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
        public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
        public virtual void OnPointerClick(PointerEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
        public virtual void OnSelect(BaseEventData eventData) => Execute(EventTriggerType.Select, eventData);
        public virtual void OnDeselect(BaseEventData eventData) => Execute(EventTriggerType.Deselect, eventData);
        public virtual void OnSubmit(BaseEventData eventData) => Execute(EventTriggerType.Submit, eventData);
    }
}
