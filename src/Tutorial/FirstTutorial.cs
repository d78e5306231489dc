/*
 * When the gun-mode panel is showing, SelectGunMode hides it and shows the next panel; otherwise
 * the call does nothing. Awake makes the latest instance the static one.
 */
using UnityEngine;

public class FirstTutorial : MonoBehaviour
{
    public static FirstTutorial instance;

    [SerializeField] GameObject panelGunMode;
    [SerializeField] GameObject panelNext;

    void Awake()
    {
        instance = this;
    }

    public void SelectGunMode()
    {
        if (panelGunMode != null && panelGunMode.activeSelf)
        {
            panelGunMode.SetActive(false);
            if (panelNext != null)
            {
                panelNext.SetActive(true);
            }
        }
    }
}
