/*
 * Serializable settings for one sound: clip, volume from 0 to 1, pitch from 0.1 to 3, flags, and
 * AudioSources hidden from the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume = 1f;
    [Range(0.1f, 3f)]
    public float pitch = 1f;

    public bool loop;
    public bool playOnAwake;
    public bool instance;
    public string nameAddiction = string.Empty;

    [HideInInspector]
    public AudioSource source;
    [HideInInspector]
    public AudioSource addiction;
}
