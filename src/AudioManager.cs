/*
 * Plays named clips through one manager that persists across scenes. Awake keeps the first
 * AudioManager as the static instance and gives every Sound its own AudioSource on the manager's
 * object, routed to the default mixer group. It then resolves each Sound's nameAddiction to
 * another Sound's source. The static Play and Stop forward to that instance, which looks the Sound
 * up by name. A Sound then either gets a throwaway object for overlapping playback, plays only
 * while its linked source is silent, or plays its own source.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    // Music and sounds
    public static AudioManager instance;

    [SerializeField] AudioMixerGroup mixerGroupDefault;
 
    public Sound[] sounds;

    void Awake()
    {
        // A second manager, for example one from a reloaded scene, destroys its own object and
        // leaves the first as instance.
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.loop = s.loop;
            s.source.playOnAwake = s.playOnAwake;

            // A freshly added AudioSource has no mixer group, so each Sound ends up routed to
            // mixerGroupDefault.
            if (s.source.outputAudioMixerGroup == null)
            {
                s.source.outputAudioMixerGroup = mixerGroupDefault;
            }
        }

        // Runs as a separate pass because the linked Sound may come later in the array, and its
        // source must already exist.
        foreach (Sound s in sounds)
        {
            if (s.nameAddiction != string.Empty)
            {
                // Array.Find returns the first match, so when two Sounds share a name the earlier
                // one is linked.
                Sound sound = System.Array.Find(sounds, item => item.name == s.nameAddiction);
                if (sound == null)
                {
                    Debug.LogError("Sound addiction: " + s.nameAddiction + " not found!");
                }
                else
                {
                    s.addiction = sound.source;
                }
            }
        }
    }

    // Play and Stop target sound
    public static void Play(string nameSound)
    {
        instance.Plays(nameSound);
    }

    public static void Stop(string nameSound)
    {
        instance.Stops(nameSound);
    }

    protected void Plays(string sound)
    {
        Sound s = System.Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogError("Sound: " + sound + " not found!");
            return;
        }
        // Volume and pitch are copied from the Sound on every call, so edits to the Sound's fields
        // take effect at the next play.
        s.source.volume = s.volume;
        s.source.pitch = s.pitch;

        // Each play gets its own object, so overlapping plays do not cut each other off. Clip,
        // loop, playOnAwake, volume and pitch are copied. The object is destroyed after 5 s, which
        // ends longer clips.
        if (s.instance == true)
        {
            GameObject go = new GameObject(s.name);
            AudioSource audioSrc = go.AddComponent<AudioSource>();
            audioSrc.clip = s.source.clip;
            audioSrc.loop = s.source.loop;
            audioSrc.playOnAwake = s.source.playOnAwake;
            audioSrc.volume = s.volume;
            audioSrc.pitch = s.pitch;

            if (audioSrc.outputAudioMixerGroup == null)
            {
                audioSrc.outputAudioMixerGroup = mixerGroupDefault;
            }

            audioSrc.Play();
            Destroy(go, 5);
        }
        else if(s.addiction != null)
        {
            // While the linked source is playing, the call is dropped rather than queued.
            if (s.addiction.isPlaying == false)
            {
                s.source.Play();
            }
        }
        else
        {
            s.source.Play();
        }
    }

    protected void Stops(string sound)
    {
        Sound s = System.Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogError("Sound: " + sound + " not found!");
            return;
        }
        s.source.volume = s.volume;
        s.source.pitch = s.pitch;

        // Only the Sound's own source is stopped; objects spawned for instance plays keep playing
        // until they are destroyed.
        s.source.Stop();
    }
}
