/*
 * Exposes itself statically, becomes ControlGame's teleport on Start, and shows or hides its
 * shield object when one is assigned.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public static Teleport instance;

    [SerializeField] GameObject shield;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ControlGame.instance.teleport = this;
    }

    public void SetShield(bool value)
    {
        if (shield != null)
        {
            shield.SetActive(value);
        }
    }
}
