// Stand-in for Unity's UnityEngine.UI.Button: a clickable control (its interactable flag is Selectable's).
namespace UnityEngine.UI
{
    public class Button : Selectable
    {
    }
}
