/*
 * Registers this generator with ControlGame.instance on Start.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetGenerator(this);
    }
}
