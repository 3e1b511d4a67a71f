// Stand-in for UnityEngine.EventSystems.BaseEventData and PointerEventData: the data passed to event handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        /// <summary>Current pointer position in screen pixels.</summary>
        public Vector2 position { get; set; }
        /// <summary>Movement since the last event.</summary>
        public Vector2 delta { get; set; }
        /// <summary>Where the press began.</summary>
        public Vector2 pressPosition { get; set; }
    }
}
