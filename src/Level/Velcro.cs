/*
 * Registers this velcro object with ControlGame.instance on Start.
 */
using UnityEngine;

public class Velcro : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetVelcro(this);
    }
}
