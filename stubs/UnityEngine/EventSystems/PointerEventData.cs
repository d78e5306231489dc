// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: where a pointer is and how far it moved.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }
    }
}
