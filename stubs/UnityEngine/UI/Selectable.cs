// Stand-in for Unity's UnityEngine.UI.Selectable: a UI control that can be made not interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
