/*
 * Registers this laser with ControlGame.instance on Start.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetLaser(this);
    }
}
