using UnityEngine;

/// <summary>
/// Menu of the control console, opened by a tap on it.
/// </summary>
public class ControlConsoleMenu : MonoBehaviour
{
    public static ControlConsoleMenu instance;

    [SerializeField]
    private GameObject panel;

    void Awake()
    {
        instance = this;
    }

    public void Open()
    {
        panel.SetActive(true);
        FallowCamera.move = false;
    }
}
