using UnityEngine;

/// <summary>
/// Menu of the laboratory, opened by a tap on it.
/// </summary>
public class LaboratoryMenu : MonoBehaviour
{
    public static LaboratoryMenu instance;

    [SerializeField]
    private GameObject panel;

    void Awake()
    {
        instance = this;
    }

    public static void Open()
    {
        instance.panel.SetActive(true);
        FallowCamera.move = false;
    }
}
