using UnityEngine;

/// <summary>
/// Drone panel of the drone base.
/// </summary>
public class BaseDronesUI : MonoBehaviour
{
    public static BaseDronesUI instance;

    [SerializeField]
    private GameObject panel;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A drone item names its drone by the digits of its name, e.g. "Drone2" gives "2".
    /// </summary>
    public string GetNameFromItem(string item)
    {
        string name = string.Empty;
        for (int i = 0; i < item.Length; i++)
        {
            if (char.IsDigit(item[i]))
            {
                name += item[i];
            }
        }
        return name;
    }

    public void OpenPanel()
    {
        panel.SetActive(true);
    }
}
