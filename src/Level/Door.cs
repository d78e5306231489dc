/*
 * Registers with ControlGame; after _Start sets an interval, a coroutine flips the door model
 * every time seconds while close is false.
 */
using System.Collections;
using UnityEngine;

public class Door : MonoBehaviour
{
    public int room;
    public bool close = true;

    [SerializeField] GameObject door;

    float time;
    bool open;

    void Start()
    {
        ControlGame.instance.SetDoor(this);
    }

    public void _Start(float _time)
    {
        time = _time;
        // Stopping the earlier loop first keeps a second _Start from running two toggles at once.
        StopAllCoroutines();
        StartCoroutine(Work());
    }

    IEnumerator Work()
    {
        while (true)
        {
            // While close is true, open is forced false, so the model stays visible.
            open = !close && !open;
            if (door != null)
            {
                door.SetActive(!open);
            }
            yield return new WaitForSeconds(time);
        }
    }
}
