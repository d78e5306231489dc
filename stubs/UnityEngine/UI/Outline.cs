// Stand-in for Unity's UnityEngine.UI.Outline: an outline effect on a UI graphic, on or off.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Outline : UIBehaviour
    {

    }
}
