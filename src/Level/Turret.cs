/*
 * Registers this turret with ControlGame.instance on Start.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetTurret(this);
    }
}
