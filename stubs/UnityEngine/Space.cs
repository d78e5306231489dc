// Stand-in for Unity's UnityEngine.Space: the space Translate works in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
