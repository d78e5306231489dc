using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The UI icon of an item; in an inventory box, a tap on it chooses its cell.
/// </summary>
public class InventaryItem : MonoBehaviour, IPointerClickHandler
{
    public bool drone;

    [HideInInspector]
    public string nameInventary;

    [HideInInspector]
    public int cell;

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

    public void OnPointerClick(PointerEventData eventData)
    {
        Inventary inventary = MainMenu.instance.inventary;
        inventary.selectInventary = nameInventary;
        inventary.selectCell = cell;
        inventary.SetActiveButUse(true);
    }
}
