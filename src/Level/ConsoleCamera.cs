/*
 * Registers this console camera with ControlGame.instance on Start.
 */
using UnityEngine;

public class ConsoleCamera : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetConsoleCamera(this);
    }
}
