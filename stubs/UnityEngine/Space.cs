// Stand-in for Unity's UnityEngine.Space: the space Translate and Rotate work in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
