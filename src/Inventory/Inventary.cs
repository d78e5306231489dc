using UnityEngine;

/// <summary>
/// The inventory screen: the box and player arrays shown, and the chosen cell.
/// </summary>
public class Inventary : MonoBehaviour
{
    [SerializeField]
    private GameObject butUse;

    private InventoryArray arrayBox;

    private InventoryArray arrayPlayer;

    public string selectInventary = string.Empty;

    public int selectCell = -1;

    public void SetArrayBox(InventoryArray value)
    {
        arrayBox = value;
    }

    public void SetArrayPlayer(InventoryArray value)
    {
        arrayPlayer = value;
    }

    /// <summary>
    /// Puts the screen back to no chosen action; the chosen cell stays until it is removed,
    /// since InstallModul.Install calls this before RemoveFromInventory.
    /// </summary>
    public void SetSelectDefault()
    {
        butUse.SetActive(false);
    }

    public void RemoveFromInventory()
    {
        if (selectInventary != string.Empty && selectCell != -1)
        {
            InventaryControll.RemoveCell(selectInventary, selectCell, false);
        }
        selectInventary = string.Empty;
        selectCell = -1;
        if (arrayBox != null)
        {
            arrayBox.Show();
        }
        if (arrayPlayer != null)
        {
            arrayPlayer.Show();
        }
    }

    /// <summary>
    /// The use button: opens the install panel for the chosen item.
    /// </summary>
    public void Use()
    {
        InstallModul.instance.Open(selectInventary, InventaryControll.GetCellName(selectInventary, selectCell), selectCell);
    }

    public void SetActiveButUse(bool value)
    {
        butUse.SetActive(value);
    }
}
