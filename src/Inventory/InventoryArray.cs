using UnityEngine;

/// <summary>
/// A box of cells on the inventory screen: while shown, it holds an item icon for each filled cell of its
/// inventory.
/// </summary>
public class InventoryArray : MonoBehaviour
{
    [SerializeField]
    private string nameInventary;

    void OnEnable()
    {
        Show();
    }

    public void Show()
    {
        foreach (InventaryItem icon in GetComponentsInChildren<InventaryItem>(true))
        {
            Destroy(icon.gameObject);
        }
        for (int i = 0; i < ControlGame.cellVip; i++)
        {
            string item = InventaryControll.GetCellName(nameInventary, i);
            if (item != string.Empty)
            {
                InventaryItem icon = InventaryControll.CreateItem(item, InventaryControll.GetCellValue(nameInventary, i), transform).GetComponent<InventaryItem>();
                icon.nameInventary = nameInventary;
                icon.cell = i;
            }
        }
    }
}
