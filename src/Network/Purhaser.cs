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
        List<string> restored = RestorePurchases();

        for (int i = 0; i < restored.Count; i++)
        {
            PlayerSave.SetInt("Purchase_" + restored[i], 1);
        }

        Debug.Log("Restore purchases: " + restored.Count);
    }

    /// <summary>
    /// Stand-in for the app store's restore: no store is here, so nothing was bought.
    /// </summary>
    List<string> RestorePurchases()
    {
        return new List<string>();
    }
}
