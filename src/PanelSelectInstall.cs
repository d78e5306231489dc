/*
 * One row in the InstallModul picker, filled in one of three ways. The two cell setups show a
 * drone item from an inventory cell, whatever already sits in that drone's gun or module slot, and
 * the drone's custom name. The enemy setup shows the enemy's icon, its current gun and its saved
 * name. Click reports the row back to InstallModul, by cell for drone rows and by id for enemy
 * rows.
 */
using BaseSaveSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelSelectInstall : MonoBehaviour
{
    public GameObject select;

    [SerializeField]
    private Transform parentObj;

    [SerializeField]
    private Transform childParent;

    private string nameInventary;

    private int cell;

    [SerializeField]
    private Text nameDrone;

    /// <summary>
    /// Stays empty for cell rows; only the enemy setup fills it, which makes Click use the id
    /// overload.
    /// </summary>
    private string id = string.Empty;

    public void Set(string nameInventary, int cell, string nameItem)
    {
        this.nameInventary = nameInventary;
        this.cell = cell;
        // The icon is display only: its InventaryItem and any CallReference are disabled.
        GameObject item = InventaryControll.CreateItem(nameItem, this.parentObj);
        item.GetComponent<InventaryItem>().OnlyUpdateInfo(string.Empty);
        if (item.GetComponent<InventaryItem>().drone)
        {
            item.GetComponent<InventaryItem>().ImageInstall(nameInventary, cell.ToString());
        }
        item.GetComponent<InventaryItem>().enabled = false;
        if (item.GetComponent<Reference.CallReference>() != null)
        {
            item.GetComponent<Reference.CallReference>().enabled = false;
        }
        // The fifth cell parameter names the drone; cell 0 of InventaryDrone_ plus that parameter
        // and _Gun_ is the slot InstallModul.Install checks and fills, so an occupied slot is
        // previewed under childParent with its value.
        string nameInventaryDrone = "InventaryDrone_" + InventaryControll.GetCellParam(nameInventary, cell)[4] + "_Gun_";
        if (InventaryControll.GetCellName(nameInventaryDrone, 0) != string.Empty)
        {
            GameObject installedItem = InventaryControll.CreateItem(InventaryControll.GetCellName(nameInventaryDrone, 0), this.childParent);
            installedItem.GetComponent<InventaryItem>().OnlyUpdateInfo(InventaryControll.GetCellValue(nameInventaryDrone, 0).ToString());
            installedItem.GetComponent<InventaryItem>().enabled = false;
            if (installedItem.GetComponent<Reference.CallReference>() != null)
            {
                installedItem.GetComponent<Reference.CallReference>().SetItem(InventaryControll.GetCellValue(nameInventaryDrone, 0));
            }
        }
        // The custom name is stored per drone under the same parameter, and the label is moved
        // last among its siblings so it draws over the icons.
        this.nameDrone.text = PlayerSave.GetString("NameDroneCustom" + InventaryControll.GetCellParam(nameInventary, cell)[4], false);
        this.nameDrone.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Same as the cell Set except that the previewed slot uses the _Modul_ suffix; InstallModul
    /// calls it with each name from its drone list.
    /// </summary>
    public void SetModul(string nameInventary, int cell, string nameItem)
    {
        this.nameInventary = nameInventary;
        this.cell = cell;
        GameObject item = InventaryControll.CreateItem(nameItem, this.parentObj);
        item.GetComponent<InventaryItem>().OnlyUpdateInfo(string.Empty);
        if (item.GetComponent<InventaryItem>().drone)
        {
            item.GetComponent<InventaryItem>().ImageInstall(nameInventary, cell.ToString());
        }
        item.GetComponent<InventaryItem>().enabled = false;
        if (item.GetComponent<Reference.CallReference>() != null)
        {
            item.GetComponent<Reference.CallReference>().enabled = false;
        }
        string nameInventaryDrone = "InventaryDrone_" + InventaryControll.GetCellParam(nameInventary, cell)[4] + "_Modul_";
        if (InventaryControll.GetCellName(nameInventaryDrone, 0) != string.Empty)
        {
            GameObject installedItem = InventaryControll.CreateItem(InventaryControll.GetCellName(nameInventaryDrone, 0), this.childParent);
            installedItem.GetComponent<InventaryItem>().OnlyUpdateInfo(InventaryControll.GetCellValue(nameInventaryDrone, 0).ToString());
            installedItem.GetComponent<InventaryItem>().enabled = false;
            if (installedItem.GetComponent<Reference.CallReference>() != null)
            {
                installedItem.GetComponent<Reference.CallReference>().SetItem(InventaryControll.GetCellValue(nameInventaryDrone, 0));
            }
        }
        this.nameDrone.text = PlayerSave.GetString("NameDroneCustom" + InventaryControll.GetCellParam(nameInventary, cell)[4], false);
        this.nameDrone.transform.SetAsLastSibling();
    }

    public void Set(string id, UIEnemy.Type _type)
    {
        this.id = id;
        // The sprite comes from the texture index saved for this enemy, under a key prefix chosen
        // by the type.
        GameObject icon = UnityEngine.Object.Instantiate(Resources.Load("UI/ImgEnemy"), this.parentObj) as GameObject;
        if (_type == UIEnemy.Type.Enemy)
        {
            icon.GetComponent<Image>().sprite = RuntimeResources.IconEnemy(BaseSave.GetInt("Enemy_texture_" + id, false).ToString());
        }
        else
        {
            icon.GetComponent<Image>().sprite = RuntimeResources.IconEnemyBig(BaseSave.GetInt("EnemyBig_texture_" + id, false).ToString());
        }
        // The enemy's single gun slot, the one InstallModul.Install checks before writing.
        string nameInventary = "InventaryEnemy_" + id + "_Gun_0";
        if (BaseInventary.GetInventaryName(nameInventary) != string.Empty)
        {
            GameObject go = InventaryControll.CreateItem(BaseInventary.GetInventaryName(nameInventary), BaseInventary.GetInventaryValue(nameInventary), this.childParent);
            go.name = BaseInventary.GetInventaryName(nameInventary);
            go.GetComponent<InventaryItem>().OnlyUpdateInfo(BaseInventary.GetInventaryValue(nameInventary).ToString());
            if (go.GetComponent<Reference.CallReference>() != null)
            {
                // Any CallReference on the preview gets the stored value as text.
                go.GetComponent<Reference.CallReference>().value2 = BaseInventary.GetInventaryValue(nameInventary).ToString();
            }
            go.GetComponent<InventaryItem>().enabled = false;
        }
        this.nameDrone.text = BaseSaveControl.GetName(id);
        this.nameDrone.transform.SetAsLastSibling();
    }

    public void Click()
    {
        AudioManager.Play("Button");
        // Cell rows and enemy rows call different CurrentSelect overloads, so an enemy click
        // leaves the cell selection untouched.
        if (this.id == string.Empty)
        {
            InstallModul.instance.CurrentSelect(this, this.nameInventary, this.cell);
        }
        else
        {
            InstallModul.instance.CurrentSelect(this, this.id);
        }
    }
}
