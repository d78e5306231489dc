// Stand-in for Unity's UnityEngine.UI.Graphic: a UI element with a color, not drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }
}
