// Stand-in for Unity's UnityEngine.EventSystems.IDragHandler: OnDrag is called by the UI event system.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
