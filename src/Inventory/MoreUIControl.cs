using BaseSaveSystem;
using UnityEngine;

/// <summary>
/// Info panel of a base object, and the item cell chosen in it.
/// </summary>
public class MoreUIControl : MonoBehaviour
{
    public static MoreUIControl instance;

    [SerializeField]
    private GameObject panel;

    public ObjBase objBase;

    public CellSelectItem cellSelect;

    public string nameInventary = string.Empty;

    public int numberCell = -1;

    public string nameItem = string.Empty;

    private void Awake()
    {
        instance = this;
    }

    public void Open(ObjBase obj)
    {
        objBase = obj;
        panel.SetActive(true);
    }

    public void CurrentItemSelect(CellSelectItem cell, string _nameInventary, int number, string item)
    {
        if (cellSelect != null)
        {
            cellSelect.select.SetActive(false);
        }
        cellSelect = cell;
        cellSelect.select.SetActive(true);
        nameInventary = _nameInventary;
        numberCell = number;
        nameItem = item;
    }
}
