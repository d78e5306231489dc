/*
 * Registers this pillar with ControlGame.instance on Start.
 */
using UnityEngine;

public class Pillar : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetPillar(this);
    }
}
