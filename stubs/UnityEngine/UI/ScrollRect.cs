// Stand-in for Unity's UnityEngine.UI.ScrollRect: keeps its scroll positions (0 bottom/left, 1 top/right).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public float verticalNormalizedPosition { get; set; } = 1f;

    }
}
