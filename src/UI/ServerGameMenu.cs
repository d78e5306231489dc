using BaseSaveSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu of a server building, opened by a tap on it.
/// </summary>
public class ServerGameMenu : MonoBehaviour
{
    public static ServerGameMenu instance;

    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private Text textName;

    void Awake()
    {
        instance = this;
    }

    public void Open(ObjBase obj)
    {
        textName.text = obj.nameObj;
        panel.SetActive(true);
        FallowCamera.move = false;
    }
}
