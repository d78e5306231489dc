/*
 * Reads and writes inventory cells through PlayerSave under keys built from the inventory name,
 * cell index and a field suffix, and searches cells by item name. Every search checks cells 0 to
 * ControlGame.cellVip - 1. CreateItem builds the UI object for an item and can show its count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inventory cells kept in PlayerSave: inventory name + cell + "name", "value" and "param" (the
/// params as one text separated by ','). An inventory has ControlGame.cellVip cells at most.
/// </summary>
public static class InventaryControll
{
    public static string GetCellName(string nameInventary, int cell)
    {
        // Example: inventory "Box", cell 3 reads the key "Box3name".
        return PlayerSave.GetString(nameInventary + cell + "name", false);
    }

    public static int GetCellValue(string nameInventary, int cell)
    {
        return PlayerSave.GetInt(nameInventary + cell + "value", false);
    }

    public static string[] GetCellParam(string nameInventary, int cell)
    {
        // Split always returns at least one element, so a cell with no params gives an array
        // holding one empty string.
        return PlayerSave.GetString(nameInventary + cell + "param", false).Split(',');
    }

    public static void SetCell(string nameInventary, int cell, string item, int value, bool save)
    {
        // Leaves the cell's params as they were.
        PlayerSave.SetString(nameInventary + cell + "name", item);
        PlayerSave.SetInt(nameInventary + cell + "value", value);
        if (save)
        {
            PlayerSave.Save(true);
        }
    }

    public static void SetCell(string nameInventary, int cell, int value, bool save)
    {
        PlayerSave.SetInt(nameInventary + cell + "value", value);
        if (save)
        {
            PlayerSave.Save(true);
        }
    }

    public static void RemoveCell(string nameInventary, int cell, bool save)
    {
        PlayerSave.SetString(nameInventary + cell + "name", string.Empty);
        PlayerSave.SetInt(nameInventary + cell + "value", 0);
        // Clears all three fields; an empty name is what marks a cell as free.
        PlayerSave.SetString(nameInventary + cell + "param", string.Empty);
        if (save)
        {
            PlayerSave.Save(true);
        }
    }

    /// <summary>
    /// -1 when no cell holds the item.
    /// </summary>
    public static int FirstCellItem(string nameInventary, string item)
    {
        for (int i = 0; i < ControlGame.cellVip; i++)
        {
            if (GetCellName(nameInventary, i) == item)
            {
                // The lowest matching index wins.
                return i;
            }
        }
        return -1;
    }

    public static bool CheckForInventary(string nameInventary, string item)
    {
        return FirstCellItem(nameInventary, item) != -1;
    }

    public static int CheckAllValue(string nameInventary, string item)
    {
        int value = 0;
        for (int i = 0; i < ControlGame.cellVip; i++)
        {
            if (GetCellName(nameInventary, i) == item)
            {
                // Adds up the item over all its cells. Example: cells holding 5 and 3 give 8.
                value += GetCellValue(nameInventary, i);
            }
        }
        return value;
    }

    public static List<int> GetListCells(string nameInventary, string item)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < ControlGame.cellVip; i++)
        {
            if (GetCellName(nameInventary, i) == item)
            {
                list.Add(i);
            }
        }
        return list;
    }

    /// <summary>
    /// The item's UI prefab from Resources "UI/Items/"; without one, a plain object with an
    /// InventaryItem and a CallReference stands in for it.
    /// </summary>
    public static GameObject CreateItem(string item, Transform parent)
    {
        GameObject prefab = Resources.Load<GameObject>("UI/Items/" + item);
        if (prefab != null)
        {
            return Object.Instantiate(prefab, parent);
        }
        Debug.Log("No item prefab: UI/Items/" + item);
        GameObject obj = new GameObject(item);
        obj.transform.SetParent(parent);
        obj.AddComponent<InventaryItem>();
        obj.AddComponent<Reference.CallReference>();
        return obj;
    }

    public static GameObject CreateItem(string item, int value, Transform parent)
    {
        GameObject obj = CreateItem(item, parent);
        // Shows the count on the item; the fallback object also has an InventaryItem, so this
        // lookup finds one.
        obj.GetComponent<InventaryItem>().OnlyUpdateInfo(value.ToString());
        return obj;
    }
}
