/*
 * Relays Unity's Update and LateUpdate to static events, so any code can subscribe each frame;
 * with no subscribers nothing is called.
 */
using UnityEngine;
using UnityEngine.Events;

public class TiminigUpdate : MonoBehaviour
{
    public static event UnityAction myUpdate;
    public static event UnityAction myLateUpdate;

    void Update()
    {
        if (myUpdate != null)
        {
            myUpdate();
        }
    }

    void LateUpdate()
    {
        if (myLateUpdate != null)
        {
            myLateUpdate();
        }
    }
}
