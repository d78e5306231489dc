/*
 * Publishes itself as the static instance in Awake, then registers with ControlGame twice on
 * Start, through SetControlConsole and SetCC.
 */
using UnityEngine;

public class ControlConsole : MonoBehaviour
{
    public static ControlConsole instance;

    public Transform pointPath;
    public float spaceCrypto;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ControlGame.instance.SetControlConsole(this);
        ControlGame.instance.SetCC(this);
    }
}
