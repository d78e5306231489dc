/*
 * Registers this server object with ControlGame.instance on Start.
 */
using UnityEngine;

public class ServerEnemy : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetServer(this);
    }
}
