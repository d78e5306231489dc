/*
 * Opens the info panel for a base object and records which item cell is chosen in it, keeping the
 * select mark lit on one cell at a time.
 */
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

    private ObjBase objBase;

    private CellSelectItem cellSelect;

    private string nameInventary = string.Empty;

    private int numberCell = -1;

    private string nameItem = string.Empty;

    private void Awake()
    {
        instance = this;
    }

    public void Open(ObjBase obj)
    {
        objBase = obj;
        panel.SetActive(true);
    }

    /// <summary>
    /// The previous cell's mark goes off before the new one lights, so a second pick moves the
    /// highlight; numberCell stays -1 until the first pick.
    /// </summary>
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
