using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attack screen: the lose panel, the timer bomb button and the throw panel.
/// </summary>
public class LevelMenu : MonoBehaviour
{
    public static LevelMenu instance;

    [SerializeField]
    private GameObject panelLose;

    [SerializeField]
    private GameObject buttonTimerBomb;

    [SerializeField]
    private Text textTimerBomb;

    [SerializeField]
    private GameObject panelThrow;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        panelLose.SetActive(false);
        buttonTimerBomb.SetActive(false);
        panelThrow.SetActive(false);
    }

    public void DeadPlayer()
    {
        panelLose.SetActive(true);
    }

    /// <summary>
    /// value is the number of timer bombs shown on the button.
    /// </summary>
    public void SetButtonTimerBomb(bool open, int value)
    {
        buttonTimerBomb.SetActive(open);
        if (open)
        {
            textTimerBomb.text = value.ToString();
        }
    }

    public void ThrowCloseMove(bool open)
    {
        panelThrow.SetActive(open);
    }
}
