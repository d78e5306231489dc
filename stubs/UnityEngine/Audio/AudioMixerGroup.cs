// Stand-in for Unity's UnityEngine.Audio.AudioMixerGroup: a mixer output an AudioSource can be routed to.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup()
        {
        }
    }
}
