/*
 * Makes a panel reachable as a static instance; _Start hides it.
 */
using UnityEngine;

public class HackingGameController : MonoBehaviour
{
    public static HackingGameController instance;

    [SerializeField] private GameObject panel;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        panel.SetActive(false);
    }
}
