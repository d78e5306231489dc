// Stand-in for Unity's UnityEngine.EventSystems.IEventSystemHandler: base of the UI event handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
