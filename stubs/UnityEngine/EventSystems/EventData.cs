// Stand-in for UnityEngine.EventSystems event data (BaseEventData, PointerEventData) and EventSystem: plain
// state that the host loop fills in when it sends a pointer event; nothing is raycast.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentEventSystem = eventSystem; }

        public EventSystem currentEventSystem { get; private set; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        /// <summary>Screen position of the pointer.</summary>
        public Vector2 position { get; set; }
        /// <summary>The camera of the object under the pointer; null for screen-space UI.</summary>
        public Camera enterEventCamera { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
    }
}
