using UnityEngine;

/// <summary>
/// A box of cells on the inventory screen.
/// </summary>
public class InventoryArray : MonoBehaviour
{
}
