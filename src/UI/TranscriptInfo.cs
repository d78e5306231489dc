using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's info amount (EncriptValue "InfoEncripted") in the menu texts.
/// </summary>
public class TranscriptInfo : MonoBehaviour
{
    public static TranscriptInfo instance;

    [SerializeField]
    private Text[] textInfo;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        for (int i = 0; i < textInfo.Length; i++)
        {
            GetInfo(i);
        }
    }

    /// <summary>
    /// Reads the info amount and shows it in text i.
    /// </summary>
    public void GetInfo(int i)
    {
        textInfo[i].text = EncriptValue.GetDouble("InfoEncripted").ToString("F0");
    }
}
