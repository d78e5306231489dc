// Stand-in for Unity's UnityEngine.EventSystems.IPointerDownHandler: OnPointerDown is called by the UI event system.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
