// Stand-in for Unity's UnityEngine.AudioListener: the scene's ears, nothing is heard.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
    }
}
