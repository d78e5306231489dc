// Stand-in for Unity's UnityEngine.EventSystems.IPointerClickHandler: OnPointerClick is called by the UI event system.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
