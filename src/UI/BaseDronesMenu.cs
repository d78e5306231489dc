using UnityEngine;

/// <summary>
/// Menu of the drone base building, opened by a tap on it.
/// </summary>
public class BaseDronesMenu : MonoBehaviour
{
    public static BaseDronesMenu instance;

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
        BaseDronesUI.instance.OpenPanel();
    }

    public bool PanelActive()
    {
        return panel.activeSelf;
    }
}
