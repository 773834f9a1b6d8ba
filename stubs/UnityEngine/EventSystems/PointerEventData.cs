// Stand-in for Unity's PointerEventData: where the pointer is and how far it moved since the last event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }
}
