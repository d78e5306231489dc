// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: base of the UI components (they use a RectTransform).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
