using System;
using System.Globalization;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade and award tables (Resources/Improvement.json) and the upgrade timer of the menu.
/// Upgrades are read as jd2[obj][param][level][field]; a level past the table gives its last row.
/// </summary>
public class Improvement : MonoBehaviour
{
    public static Improvement instance;

    public static JsonData jd2 = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Improvement.json")));

    [SerializeField]
    private GameObject panelTimer;

    [SerializeField]
    private Text textTimer;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the timer of an upgrade still running from the time ServerTime saved.
    /// </summary>
    public void _Start()
    {
        string finish = PlayerSave.GetString("UtcTimeTimeImprove");
        int seconds = finish == string.Empty ? 0 : (int)(double.Parse(finish, CultureInfo.InvariantCulture) - UtcToTime.Timestamp(DateTime.Now));
        SetTimer(seconds / 60);
    }

    public void SetTimer(int minutes)
    {
        panelTimer.SetActive(minutes > 0);
        textTimer.text = (minutes / 60) + ":" + (minutes % 60).ToString("00");
    }

    public static float GetValue(string obj, string param, int level, string field)
    {
        JsonData levels = jd2[obj][param];
        int row = Mathf.Clamp(level, 0, levels.Count - 1);
        return ToFloat(levels[row][field]);
    }

    public static float GetData(string name)
    {
        return ToFloat(jd2[name]);
    }

    static float ToFloat(JsonData data)
    {
        if (data.IsInt)
        {
            return (int)data;
        }
        if (data.IsLong)
        {
            return (long)data;
        }
        if (data.IsDouble)
        {
            return (float)(double)data;
        }
        return float.Parse(data.ToString(), CultureInfo.InvariantCulture);
    }
}
