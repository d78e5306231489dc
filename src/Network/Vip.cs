/*
 * Shows the VIP icon with its time left, using the UtcTimeVipTime save as a finish time in seconds
 * since 1970. Update rechecks every frame while the icon is shown.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Vip : MonoBehaviour
{
    public static Vip instance;

    [SerializeField] GameObject iconVip;
    [SerializeField] Text textTime;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (iconVip.activeSelf)
        {
            _Start();
        }
    }

    public void _Start()
    {
        Show(SecondsLeft() > 0);
    }

    public static void FinishBuyVip()
    {
        // This shows the icon even before the saved time is ahead; the next Update hides it again
        // if it is not.
        instance.Show(true);
    }

    public static void FinishAwardVip(bool value)
    {
        instance.Show(value);
    }

    void Show(bool vip)
    {
        iconVip.SetActive(vip);

        TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, SecondsLeft()));
        textTime.text = vip ? string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds) : string.Empty;
    }

    double SecondsLeft()
    {
        double finish;
        // An empty or unparsable save leaves finish at 0, so VIP reads as over.
        double.TryParse(PlayerSave.GetString("UtcTimeVipTime", false), NumberStyles.Any, CultureInfo.InvariantCulture, out finish);
        return finish - UtcToTime.Timestamp(DateTime.UtcNow);
    }
}
