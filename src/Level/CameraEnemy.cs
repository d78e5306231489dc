/*
 * Registers this enemy camera with ControlGame.instance on Start.
 */
using UnityEngine;

public class CameraEnemy : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetCamera(this);
    }
}
