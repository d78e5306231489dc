/*
 * Makes the hacking panel reachable as a static instance; _Start hides the panel and clears the
 * player's door and camera hacking references.
 */
using UnityEngine;

public class Hacking : MonoBehaviour
{
    public static Hacking instance;

    [SerializeField] private GameObject panel;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        panel.SetActive(false);

        // The player references are cleared only when a player exists.
        if (PlayerController.instance != null)
        {
            PlayerController.instance._doorHacking = null;
            PlayerController.instance._cameraHacking = null;
        }
    }
}
