// Stand-in for Unity's UnityEngine.EventSystems.IPointerUpHandler: OnPointerUp is called by the UI event system.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
