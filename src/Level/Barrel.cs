/*
 * Registers this barrel with ControlGame.instance when the scene starts.
 */
using UnityEngine;

public class Barrel : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetBarrel(this);
    }
}
