using BaseSaveSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row in the install list, for either a drone cell or an enemy. An empty id marks a drone row.
/// </summary>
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

    private string id = string.Empty;

    /// <summary>
    /// Shows the drone and whatever already sits in its gun slot. Cell param 4 is the drone key
    /// InstallModul.Install uses, so the row shows the slot an install would write.
    /// </summary>
    public void Set(string nameInventary, int cell, string nameItem)
    {
        this.nameInventary = nameInventary;
        this.cell = cell;
        GameObject gameObject = InventaryControll.CreateItem(nameItem, this.parentObj);
        // An empty string shows no count on the icon.
        gameObject.GetComponent<InventaryItem>().OnlyUpdateInfo(string.Empty);
        if (gameObject.GetComponent<InventaryItem>().drone)
        {
            gameObject.GetComponent<InventaryItem>().ImageInstall(nameInventary, cell.ToString());
        }
        gameObject.GetComponent<InventaryItem>().enabled = false;
        // Some items lack CallReference, so every access to it is guarded.
        if (gameObject.GetComponent<Reference.CallReference>() != null)
        {
            gameObject.GetComponent<Reference.CallReference>().enabled = false;
        }
        string nameInventary2 = "InventaryDrone_" + InventaryControll.GetCellParam(nameInventary, cell)[4] + "_Gun_";
        if (InventaryControll.GetCellName(nameInventary2, 0) != string.Empty)
        {
            GameObject gameObject2 = InventaryControll.CreateItem(InventaryControll.GetCellName(nameInventary2, 0), this.childParent);
            gameObject2.GetComponent<InventaryItem>().OnlyUpdateInfo(InventaryControll.GetCellValue(nameInventary2, 0).ToString());
            gameObject2.GetComponent<InventaryItem>().enabled = false;
            if (gameObject2.GetComponent<Reference.CallReference>() != null)
            {
                gameObject2.GetComponent<Reference.CallReference>().SetItem((float)InventaryControll.GetCellValue(nameInventary2, 0));
            }
        }
        // SetAsLastSibling puts the name last among its siblings, so Unity UI draws it above the
        // icons created here.
        this.nameDrone.text = PlayerSave.GetString("NameDroneCustom" + InventaryControll.GetCellParam(nameInventary, cell)[4], false);
        this.nameDrone.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Same as the drone Set, but it shows the "_Modul_" slot.
    /// </summary>
    public void SetModul(string nameInventary, int cell, string nameItem)
    {
        this.nameInventary = nameInventary;
        this.cell = cell;
        GameObject gameObject = InventaryControll.CreateItem(nameItem, this.parentObj);
        gameObject.GetComponent<InventaryItem>().OnlyUpdateInfo(string.Empty);
        if (gameObject.GetComponent<InventaryItem>().drone)
        {
            gameObject.GetComponent<InventaryItem>().ImageInstall(nameInventary, cell.ToString());
        }
        gameObject.GetComponent<InventaryItem>().enabled = false;
        if (gameObject.GetComponent<Reference.CallReference>() != null)
        {
            gameObject.GetComponent<Reference.CallReference>().enabled = false;
        }
        string nameInventary2 = "InventaryDrone_" + InventaryControll.GetCellParam(nameInventary, cell)[4] + "_Modul_";
        if (InventaryControll.GetCellName(nameInventary2, 0) != string.Empty)
        {
            GameObject gameObject2 = InventaryControll.CreateItem(InventaryControll.GetCellName(nameInventary2, 0), this.childParent);
            gameObject2.GetComponent<InventaryItem>().OnlyUpdateInfo(InventaryControll.GetCellValue(nameInventary2, 0).ToString());
            gameObject2.GetComponent<InventaryItem>().enabled = false;
            if (gameObject2.GetComponent<Reference.CallReference>() != null)
            {
                gameObject2.GetComponent<Reference.CallReference>().SetItem((float)InventaryControll.GetCellValue(nameInventary2, 0));
            }
        }
        this.nameDrone.text = PlayerSave.GetString("NameDroneCustom" + InventaryControll.GetCellParam(nameInventary, cell)[4], false);
        this.nameDrone.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Enemy row. The icon texture index is stored per id under a key prefixed by the enemy type.
    /// The gun slot name matches the one Install writes.
    /// </summary>
    public void Set(string id, UIEnemy.Type _type)
    {
        this.id = id;
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("UI/ImgEnemy"), this.parentObj) as GameObject;
        if (_type == UIEnemy.Type.Enemy)
        {
            gameObject.GetComponent<Image>().sprite = RuntimeResources.IconEnemy(BaseSave.GetInt("Enemy_texture_" + id, false).ToString());
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = RuntimeResources.IconEnemyBig(BaseSave.GetInt("EnemyBig_texture_" + id, false).ToString());
        }
        string nameInventary = "InventaryEnemy_" + id + "_Gun_0";
        if (BaseInventary.GetInventaryName(nameInventary) != string.Empty)
        {
            GameObject go = InventaryControll.CreateItem(BaseInventary.GetInventaryName(nameInventary), BaseInventary.GetInventaryValue(nameInventary), this.childParent);
            go.name = BaseInventary.GetInventaryName(nameInventary);
            go.GetComponent<InventaryItem>().OnlyUpdateInfo(BaseInventary.GetInventaryValue(nameInventary).ToString());
            if (go.GetComponent<Reference.CallReference>() != null)
            {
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
        // Rows built by the enemy Set use the id overload. All other rows report their inventory
        // cell.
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
