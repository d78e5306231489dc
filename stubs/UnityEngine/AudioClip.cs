// Stand-in for Unity's UnityEngine.AudioClip: a sound asset, known by its name, not played.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }
}
