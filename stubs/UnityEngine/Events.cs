// Stand-in for Unity's events (UnityEngine.Events) and event system (UnityEngine.EventSystems):
// clicks and drags are delivered through ExecuteEvents by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    /// <summary>Runtime listeners only; Instantiate gives a clone an empty event.</summary>
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() => listeners.ToList().ForEach(l => l());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0) => listeners.ToList().ForEach(l => l(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public GameObject pointerDrag;
        public Vector2 position;
    }

    public static class EventSystem
    {
        /// <summary>The selected object.</summary>
        public static GameObject selected;

        /// <summary>The raycast: a pointer never reaches an inactive object, a disabled graphic,
        /// nor one under a CanvasGroup that doesn't block raycasts.</summary>
        public static bool IsPointerTarget(GameObject go) =>
            go && go.activeInHierarchy && (go.GetComponent<UI.Graphic>() is not UI.Graphic graphic || graphic.enabled) && Engine.Ancestors(go).All(g => g.GetComponent<CanvasGroup>() is not CanvasGroup c || c.blocksRaycasts);
    }

    public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

    public static class ExecuteEvents
    {
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, e) => h.OnPointerClick((PointerEventData)e);
        public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, e) => h.OnBeginDrag((PointerEventData)e);
        public static readonly EventFunction<IDragHandler> dragHandler = (h, e) => h.OnDrag((PointerEventData)e);
        public static readonly EventFunction<IEndDragHandler> endDragHandler = (h, e) => h.OnEndDrag((PointerEventData)e);
        public static readonly EventFunction<IDropHandler> dropHandler = (h, e) => h.OnDrop((PointerEventData)e);

        /// <summary>Calls every handler of T on the object, in component order; an exception is
        /// logged, as the engine does.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            // This stub takes the handlers from every component of type T, whether or not the
            // component is enabled, unlike Unity's ExecuteEvents, which skips a Behaviour that is
            // not active and enabled.
            List<T> handlers = target.components.OfType<T>().ToList();
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }
    }
}
