/*
 * Registers this drone base with ControlGame.instance on Start.
 */
using UnityEngine;

public class BaseDrones : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetBaseDrones(this);
    }
}
