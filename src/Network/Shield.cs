/*
 * Shows the shield icon with its time left, taking the finish time from the UtcTimeShieldTime save
 * in seconds since 1970. While the icon is visible, Update recomputes each frame and hides the
 * icon once time runs out.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Shield : MonoBehaviour
{
    public static Shield instance;

    [SerializeField] GameObject iconShield;
    [SerializeField] Text textTime;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (iconShield.activeSelf)
        {
            _Start();
        }
    }

    public void _Start()
    {
        Show(SecondsLeft() > 0);
    }

    public void SetFinish(bool value)
    {
        Show(value);
    }

    void Show(bool shield)
    {
        iconShield.SetActive(shield);

        // A negative remainder clamps to zero; 3725 seconds shows as 1:02:05, and hours past 24
        // stay in the first field.
        TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, SecondsLeft()));
        textTime.text = shield ? string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds) : string.Empty;
    }

    double SecondsLeft()
    {
        double finish;
        // An empty or unparsable save leaves finish at 0, so the time left is negative.
        double.TryParse(PlayerSave.GetString("UtcTimeShieldTime", false), NumberStyles.Any, CultureInfo.InvariantCulture, out finish);
        return finish - UtcToTime.Timestamp(DateTime.UtcNow);
    }
}
