// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the UI event system a pointer event belongs to.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
    }
}
