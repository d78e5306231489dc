using System.Collections.Generic;
using UnityEngine;

public class Purhaser : MonoBehaviour
{
    public static Purhaser instance;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        Debug.Log("Restore purchases: " + RestorePurchases().Count);
    }

    /// <summary>
    /// Stand-in for the app store's restore: no store is here, so nothing was bought.
    /// </summary>
    List<string> RestorePurchases()
    {
        return new List<string>();
    }
}
