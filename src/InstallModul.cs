/*
 * Drives a picker panel for installing an item from an inventory cell onto a drone or an enemy.
 * Open records the source cell, rebuilds the PanelSelectInstall rows for the chosen target kind
 * and sets nameTypeInstal. A row's Click calls back into one of the CurrentSelect overloads, which
 * highlights that row and stores the chosen cell or enemy id. Install then writes the item into
 * the target's slot and saves. The rows, source cell, target kind and selection are instance state
 * shared by these calls, so Install only acts after Open and a row click.
 */
using BaseSaveSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InstallModul : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; PanelSelectInstall rows call back into the picker through it.
    /// </summary>
    public static InstallModul instance;

    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private Transform parentCellForInstal;

    /// <summary>
    /// Row prefab, cached on first use by CreatePanelModul.
    /// </summary>
    private GameObject prefab;

    private string nameItem;

    /// <summary>
    /// Inventory and cell of the clicked drone row, set by the cell overload of CurrentSelect.
    /// </summary>
    private string nameInventary;

    /// <summary>
    /// Inventory and cell the installed item comes from; Install copies that cell's stored value
    /// into the target slot.
    /// </summary>
    private string nameInventaryModul;

    private int cellNum;

    private int cellNumModul;

    /// <summary>
    /// Target kind chosen in Open: "_Gun_" or "_Modul_" is appended to a drone inventory name,
    /// while "Enemy" and "EnemyBig" send Install down the enemy branch.
    /// </summary>
    private string nameTypeInstal;

    /// <summary>
    /// Rows now shown; all are destroyed and the list cleared at the start of each Open.
    /// </summary>
    private List<PanelSelectInstall> listPanels = new List<PanelSelectInstall>();

    /// <summary>
    /// Enemy id from a clicked enemy row.
    /// </summary>
    private string id;

    /// <summary>
    /// Item names searched by CheckFroModul; each cell holding one of them gets a row.
    /// </summary>
    [HideInInspector]
    public string[] listDrones = new string[]
    {
        "Item10",
        "Item27",
        "Item28",
        "Item29",
        "Item30",
        "Item31",
        "Item32"
    };

    private void Awake()
    {
        InstallModul.instance = this;
    }

    public void Open(string _nameInvenatry, string nameItem, int cellNum)
    {
        for (int i = 0; i < this.listPanels.Count; i++)
        {
            UnityEngine.Object.Destroy(this.listPanels[i].gameObject);
        }
        this.listPanels.Clear();
        this.nameItem = nameItem;
        this.nameInventaryModul = _nameInvenatry;
        this.cellNumModul = cellNum;
        this.panel.SetActive(true);
        // Item12 maps to Item10 and lists drones for a gun; Item24 or Item25 lists regular
        // enemies, Item38 or Item39 big ones; any other item, Item10 included since NameToInstall
        // maps it to empty, lists drones for a module.
        if (this.NameToInstall(nameItem) == "Item10")
        {
            this.CheckAllInventaries();
        }
        else if (nameItem == "Item24" || nameItem == "Item25")
        {
            this.CheckEnemy("Enemy");
        }
        else if (nameItem == "Item38" || nameItem == "Item39")
        {
            this.CheckEnemy("EnemyBig");
        }
        else
        {
            this.CheckFroModul();
        }
        // Clearing id and nameInventary here means nothing counts as selected until a row is
        // clicked.
        this.id = string.Empty;
        this.nameInventary = string.Empty;
    }

    public void Install()
    {
        // The kind set in Open picks the target: a drone slot keyed by the clicked cell, or the
        // gun slot of the clicked enemy.
        if (this.nameTypeInstal != "Enemy" && this.nameTypeInstal != "EnemyBig")
        {
            // A drone install needs a clicked row as well.
            if (this.nameInventary == string.Empty)
            {
                return;
            }
            // The fifth parameter of the clicked cell picks the drone: with that parameter 7 and a
            // gun install the slot is cell 0 of InventaryDrone_7_Gun_, the same slot
            // PanelSelectInstall previews.
            string nameInventaryDrone = "InventaryDrone_" + InventaryControll.GetCellParam(this.nameInventary, this.cellNum)[4] + this.nameTypeInstal;
            // An occupied slot only shows a notice; nothing is changed or saved.
            if (InventaryControll.GetCellName(nameInventaryDrone, 0) != string.Empty)
            {
                PanelOk.Open(LocalizationManager.GetWord("ItemBusy"));
                return;
            }
            // The slot receives the item name and the value held in the source cell.
            InventaryControll.SetCell(nameInventaryDrone, 0, this.nameItem, InventaryControll.GetCellValue(this.nameInventaryModul, this.cellNumModul), false);
        }
        else
        {
            Debug.Log("id NULL:" + this.id + ";");
            // id starts null and Open sets it empty, so both mean no enemy row was clicked.
            if (this.id == string.Empty || this.id == null)
            {
                Debug.Log("return");
                return;
            }
            // Same busy rule as the drone branch, applied to the enemy's single gun slot.
            if (BaseInventary.GetInventaryName("InventaryEnemy_" + this.id + "_Gun_0") != string.Empty)
            {
                PanelOk.Open(LocalizationManager.GetWord("ItemBusy"));
                return;
            }
            BaseInventary.SetInventary("InventaryEnemy_" + this.id + "_Gun_0", this.nameItem, InventaryControll.GetCellValue(this.nameInventaryModul, this.cellNumModul));
            // The base is saved first, then SpawnRiffle is called on every non-null enemy
            // controller.
            BaseSaveControl.Save(ControlGame.instance.Rooms(), ControlGame.instance.AboutBase(), null);
            for (int i = 0; i < ControlGame.instance.enemyController.Count; i++)
            {
                if (ControlGame.instance.enemyController[i] != null)
                {
                    ControlGame.instance.enemyController[i].SpawnRiffle();
                }
            }
        }
        // Reached only after a successful install on either branch: the main menu inventory is
        // updated, the player saved and the panel closed through its animation.
        MainMenu.instance.inventary.SetSelectDefault();
        MainMenu.instance.inventary.RemoveFromInventory();
        MainMenu.instance.inventary.SetActiveButUse(false);
        PlayerSave.Save(true);
        this.panel.GetComponent<AnimationMenu>().Close();
    }

    private void CheckAllInventaries()
    {
        // The base, drone and player inventory families are each searched for cells holding
        // Item10, one row per cell found.
        for (int i = 0; i < InventaryControll.GetListCells("InventaryBase_", this.NameToInstall(this.nameItem)).Count; i++)
        {
            this.CreatePanel("InventaryBase_", InventaryControll.GetListCells("InventaryBase_", this.NameToInstall(this.nameItem))[i]);
        }
        for (int i = 0; i < InventaryControll.GetListCells("InventaryDrone_", this.NameToInstall(this.nameItem)).Count; i++)
        {
            this.CreatePanel("InventaryDrone_", InventaryControll.GetListCells("InventaryDrone_", this.NameToInstall(this.nameItem))[i]);
        }
        for (int i = 0; i < InventaryControll.GetListCells("InventaryPlayer_", this.NameToInstall(this.nameItem)).Count; i++)
        {
            this.CreatePanel("InventaryPlayer_", InventaryControll.GetListCells("InventaryPlayer_", this.NameToInstall(this.nameItem))[i]);
        }
        // Server inventories are per server: each base object whose game object is named Server
        // adds InventaryServer_ followed by its id.
        List<string> list = new List<string>();
        for (int i = 0; i < BaseSaveControl.instance.objsBase.Count; i++)
        {
            if (BaseSaveControl.instance.objsBase[i].gameObject.name == "Server")
            {
                list.Add(BaseSaveControl.instance.objsBase[i].id);
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < InventaryControll.GetListCells("InventaryServer_" + list[i], this.NameToInstall(this.nameItem)).Count; j++)
            {
                this.CreatePanel("InventaryServer_" + list[i], InventaryControll.GetListCells("InventaryServer_" + list[i], this.NameToInstall(this.nameItem))[j]);
            }
        }
        this.nameTypeInstal = "_Gun_";
    }

    private void CreatePanel(string nameInventary, int cell)
    {
        // Rows show the mapped item (Item10), not the item being installed.
        PanelSelectInstall row = UnityEngine.Object.Instantiate<GameObject>(RuntimeResources.Load("UI/SelectInstall"), this.parentCellForInstal).GetComponent<PanelSelectInstall>();
        row.Set(nameInventary, cell, this.NameToInstall(this.nameItem));
        this.listPanels.Add(row);
    }

    private void CheckFroModul()
    {
        for (int i = 0; i < this.listDrones.Length; i++)
        {
            for (int j = 0; j < InventaryControll.GetListCells("InventaryBase_", this.listDrones[i]).Count; j++)
            {
                this.CreatePanelModul("InventaryBase_", InventaryControll.GetListCells("InventaryBase_", this.listDrones[i])[j], this.listDrones[i]);
            }
            for (int j = 0; j < InventaryControll.GetListCells("InventaryDrone_", this.listDrones[i]).Count; j++)
            {
                this.CreatePanelModul("InventaryDrone_", InventaryControll.GetListCells("InventaryDrone_", this.listDrones[i])[j], this.listDrones[i]);
            }
            for (int j = 0; j < InventaryControll.GetListCells("InventaryPlayer_", this.listDrones[i]).Count; j++)
            {
                this.CreatePanelModul("InventaryPlayer_", InventaryControll.GetListCells("InventaryPlayer_", this.listDrones[i])[j], this.listDrones[i]);
            }
            List<string> list = new List<string>();
            for (int j = 0; j < BaseSaveControl.instance.objsBase.Count; j++)
            {
                if (BaseSaveControl.instance.objsBase[j].gameObject.name == "Server")
                {
                    list.Add(BaseSaveControl.instance.objsBase[j].id);
                }
            }
            for (int j = 0; j < list.Count; j++)
            {
                for (int k = 0; k < InventaryControll.GetListCells("InventaryServer_" + list[j], this.listDrones[i]).Count; k++)
                {
                    this.CreatePanelModul("InventaryServer_" + list[j], InventaryControll.GetListCells("InventaryServer_" + list[j], this.listDrones[i])[k], this.listDrones[i]);
                }
            }
        }
        this.nameTypeInstal = "_Modul_";
    }

    private void CreatePanelModul(string nameInventary, int cell, string nameDrone)
    {
        if (this.prefab == null)
        {
            // Loaded once and reused, while CreatePanel and CreateEnemy load the prefab for every
            // row.
            this.prefab = Resources.Load("UI/SelectInstall") as GameObject;
        }
        PanelSelectInstall row = UnityEngine.Object.Instantiate<GameObject>(this.prefab, this.parentCellForInstal).GetComponent<PanelSelectInstall>();
        row.SetModul(nameInventary, cell, nameDrone);
        this.listPanels.Add(row);
    }

    private void CheckEnemy(string nameInstall)
    {
        for (int i = 0; i < ControlGame.instance.enemyController.Count; i++)
        {
            // The enemy type's enum name must equal nameInstall exactly, so Enemy and EnemyBig
            // lists never mix; null controllers are skipped.
            if (ControlGame.instance.enemyController[i] != null && ControlGame.instance.enemyController[i]._typeEnemy.ToString() == nameInstall)
            {
                this.CreateEnemy(ControlGame.instance.enemyController[i].gameObject.GetComponent<BaseSaveSystem.ObjBase>().id, ControlGame.instance.enemyController[i]._typeEnemy);
            }
        }
        this.nameTypeInstal = nameInstall;
    }

    private void CreateEnemy(string id, UIEnemy.Type _type)
    {
        PanelSelectInstall row = UnityEngine.Object.Instantiate<GameObject>(RuntimeResources.Load("UI/SelectInstall"), this.parentCellForInstal).GetComponent<PanelSelectInstall>();
        row.Set(id, _type);
        this.listPanels.Add(row);
    }

    public void CurrentSelect(PanelSelectInstall pan, string _nameInventary, int _cellNum)
    {
        // Every highlight is turned off and only the matching row's turned back on, so at most one
        // row is marked.
        for (int i = 0; i < this.listPanels.Count; i++)
        {
            this.listPanels[i].select.SetActive(false);
            if (this.listPanels[i] == pan)
            {
                this.listPanels[i].select.SetActive(true);
            }
        }
        // Only the cell selection changes here; id keeps what Open left.
        this.nameInventary = _nameInventary;
        this.cellNum = _cellNum;
    }

    public void CurrentSelect(PanelSelectInstall pan, string id)
    {
        for (int i = 0; i < this.listPanels.Count; i++)
        {
            this.listPanels[i].select.SetActive(false);
            if (this.listPanels[i] == pan)
            {
                this.listPanels[i].select.SetActive(true);
            }
        }
        // Only id changes; the cell selection is left as it was.
        this.id = id;
    }

    private string NameToInstall(string name)
    {
        // Item11 to Item14 map to Item10; any other name gives an empty string, which Open treats
        // as not a gun install.
        if (name == "Item11" || name == "Item12" || name == "Item13" || name == "Item14")
        {
            return "Item10";
        }
        return string.Empty;
    }
}
