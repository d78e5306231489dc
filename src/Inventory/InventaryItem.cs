using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI icon of an item.
/// </summary>
public class InventaryItem : MonoBehaviour
{
    public bool drone;

    [SerializeField]
    private Text countText;

    [SerializeField]
    private GameObject imageInstall;

    public void OnlyUpdateInfo(string text)
    {
        if (countText != null)
        {
            countText.text = text;
        }
    }

    /// <summary>
    /// Shows the install mark when the gun slot of this drone (cell param 4, as InstallModul
    /// writes it) holds an item.
    /// </summary>
    public void ImageInstall(string nameInventary, string cell)
    {
        string slot = "InventaryDrone_" + InventaryControll.GetCellParam(nameInventary, int.Parse(cell, CultureInfo.InvariantCulture))[4] + "_Gun_";
        if (imageInstall != null)
        {
            imageInstall.SetActive(InventaryControll.GetCellName(slot, 0) != string.Empty);
        }
    }
}
