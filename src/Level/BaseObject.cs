/*
 * Registers with ControlGame on Start, carrying a ten-slot MaxRoom array.
 */
using UnityEngine;

public class BaseObject : MonoBehaviour
{
    public MaxRoom[] listMaxRoom = new MaxRoom[10];

    void Start()
    {
        ControlGame.instance.SetBaseObject(this);
    }
}
