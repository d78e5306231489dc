// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the current one is the last enabled.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable()
        {
            current = this;
        }
    }
}
