using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Info on the cells past ControlGame.cell, which are locked while VIP is off ("UtcTimeVipTime",
/// the VIP finish time ServerTime saves, not later than now). Rows show the base items kept in
/// those cells; one locked mark per such cell.
/// </summary>
public class LockedInfo : MonoBehaviour
{
    public static LockedInfo instance;

    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private Transform parentObjs;

    [SerializeField]
    private GameObject[] lockedFlash;

    private List<GameObject> objs = new List<GameObject>();

    private void Awake()
    {
        instance = this;
    }

    public void Open()
    {
        panel.SetActive(true);
        if (Vip())
        {
            return;
        }
        for (int i = ControlGame.cell; i < ControlGame.cellVip; i++)
        {
            string item = InventaryControll.GetCellName("InventaryBase_", i);
            if (item != string.Empty)
            {
                objs.Add(InventaryControll.CreateItem(item, InventaryControll.GetCellValue("InventaryBase_", i), parentObjs));
            }
        }
    }

    public void ClearObjs()
    {
        for (int i = 0; i < objs.Count; i++)
        {
            if (objs[i] != null)
            {
                Destroy(objs[i]);
            }
        }
        objs.Clear();
    }

    public void UpdateLockedFlash()
    {
        bool vip = Vip();
        for (int i = 0; i < lockedFlash.Length; i++)
        {
            lockedFlash[i].SetActive(!vip);
        }
    }

    private bool Vip()
    {
        string time = PlayerSave.GetString("UtcTimeVipTime", false);
        return time != string.Empty && double.Parse(time, CultureInfo.InvariantCulture) > UtcToTime.Timestamp(DateTime.Now);
    }
}
