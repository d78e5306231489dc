/*
 * Makes the drone reachable as a static instance once it wakes, and caches its transform and audio
 * listener, falling back to the listener on its own object.
 */
using UnityEngine;

public class DroneController : MonoBehaviour
{
    public static DroneController instance;

    [HideInInspector] public Transform myTransform;
    [HideInInspector] public bool invisible;
    public AudioListener listener;

    void Awake()
    {
        instance = this;
        myTransform = GetComponent<Transform>();
        if (listener == null)
            listener = GetComponent<AudioListener>();
    }
}
