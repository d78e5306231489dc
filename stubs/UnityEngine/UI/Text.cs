// Stand-in for Unity's UnityEngine.UI.Text: keeps its text.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public virtual string text { get; set; } = string.Empty;
    }
}
