using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Statistics panel: saved counts of the player's deeds and the level bar.
/// </summary>
public class Statistic : MonoBehaviour
{
    public static Statistic instance;

    public enum ListStat { MinedInfo }

    [SerializeField]
    private Text textLvl;

    [SerializeField]
    private Image imgLvl;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Adds value to the count saved as "Statistic_" + stat; save writes the file at once.
    /// </summary>
    public static void Set(ListStat stat, int value, bool save)
    {
        PlayerSave.SetInt("Statistic_" + stat, PlayerSave.GetInt("Statistic_" + stat) + value, save);
    }

    public void SetLvl(string text, float fill)
    {
        textLvl.text = text;
        imgLvl.fillAmount = fill;
    }
}
