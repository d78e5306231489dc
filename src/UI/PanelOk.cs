using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The one message panel of the scene, with an OK button and an optional Cancel button.
/// </summary>
public class PanelOk : MonoBehaviour
{
    public static PanelOk instance;

    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private Text text;

    [SerializeField]
    private Text textOk;

    [SerializeField]
    private GameObject buttonCancel;

    private UnityAction ok;

    private UnityAction cancel;

    void Awake()
    {
        instance = this;
    }

    public static void Open(string text)
    {
        Open(text, true, null, null, LocalizationManager.GetWord("Ok"));
    }

    /// <summary>
    /// onlyOk hides the Cancel button.
    /// </summary>
    public static void Open(string text, bool onlyOk, UnityAction ok, UnityAction cancel, string okText)
    {
        if (instance == null)
        {
            Debug.Log("PanelOk: " + text);
            return;
        }
        instance.text.text = text;
        instance.textOk.text = okText;
        instance.buttonCancel.SetActive(!onlyOk);
        instance.ok = ok;
        instance.cancel = cancel;
        instance.panel.SetActive(true);
    }

    public static void Close()
    {
        if (instance != null)
        {
            instance.panel.SetActive(false);
        }
    }

    /// <summary>
    /// The panel closes before the action runs, so the action may open it again.
    /// </summary>
    public void Ok()
    {
        UnityAction action = ok;
        ok = null;
        cancel = null;
        Close();
        if (action != null)
        {
            action.Invoke();
        }
    }

    public void Cancel()
    {
        UnityAction action = cancel;
        ok = null;
        cancel = null;
        Close();
        if (action != null)
        {
            action.Invoke();
        }
    }
}
