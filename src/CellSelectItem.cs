/*
 * Shows one inventory cell as a selectable entry: Set keeps the cell's inventory name, index and
 * item name and places an item icon labelled with the cell's stored value. Click plays the button
 * sound and passes those three values to MoreUIControl.
 */
using BaseSaveSystem;
using UnityEngine;

public class CellSelectItem : MonoBehaviour
{
    private string nameInventary;

    private int numCell;

    private string nameItem;

    public GameObject select;

    public void Set(string nameInventary, int numCell, string nameItem, Inventary inventary)
    {
        this.nameInventary = nameInventary;
        this.numCell = numCell;
        this.nameItem = nameItem;
        GameObject item = InventaryControll.CreateItem(nameItem, base.transform);
        item.GetComponent<InventaryItem>().OnlyUpdateInfo(InventaryControll.GetCellValue(nameInventary, numCell).ToString());
        // The icon only displays; its InventaryItem and CallReference are switched off.
        item.GetComponent<InventaryItem>().enabled = false;
        item.GetComponent<Reference.CallReference>().enabled = false;
    }

    public void Click()
    {
        AudioManager.Play("Button");
        MoreUIControl.instance.CurrentItemSelect(this, this.nameInventary, this.numCell, this.nameItem);
    }
}
