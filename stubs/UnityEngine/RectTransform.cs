// Stand-in for Unity's UnityEngine.RectTransform: the transform of a UI object.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }
    }
}
