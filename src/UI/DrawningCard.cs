using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Learning of a card: the timer of the card being learnt and the panel shown when it is done.
/// The finish time is the one ServerTime saved as "UtcTimeTimeLearnCard".
/// </summary>
public class DrawningCard : MonoBehaviour
{
    public static DrawningCard instance;

    /// <summary>
    /// While set, the finish panel opens as soon as the learning time is over.
    /// </summary>
    public static bool openPanelFinish;

    [SerializeField]
    private GameObject panelFinish;

    [SerializeField]
    private Text textTime;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The card being learnt, empty when none.
    /// </summary>
    public string GetLearnName()
    {
        return PlayerSave.GetString("LearnCard");
    }

    public void SetTime(int minutes)
    {
        textTime.text = (minutes / 60) + ":" + (minutes % 60).ToString("00");
    }

    void Update()
    {
        if (!openPanelFinish || GetLearnName() == string.Empty)
        {
            return;
        }

        string finish = PlayerSave.GetString("UtcTimeTimeLearnCard");
        int seconds = finish == string.Empty ? 0 : (int)(double.Parse(finish, CultureInfo.InvariantCulture) - UtcToTime.Timestamp(DateTime.Now));
        if (seconds > 0)
        {
            SetTime(seconds / 60);
            return;
        }

        openPanelFinish = false;
        panelFinish.SetActive(true);
    }
}
