/*
 * Registers this laboratory with ControlGame.instance on Start.
 */
using UnityEngine;

public class Laboratory : MonoBehaviour
{
    void Start()
    {
        ControlGame.instance.SetLaboratory(this);
    }
}
