using UnityEngine;

/// <summary>
/// Base editor: switches to ChangeBase, selects the object being moved and checks the placement.
/// </summary>
public class PositionObject : MonoBehaviour
{
    public static PositionObject instance;

    public Color selectColor;

    [HideInInspector]
    public bool limitRoom;

    /// <summary>
    /// Set just before a guard is selected; SelectObject shows the patrol button for it and clears
    /// the flag.
    /// </summary>
    [HideInInspector]
    public bool enemyPatrolStart;

    public GameObject buttonClose;

    [SerializeField]
    private GameObject buttonPatrol;

    [SerializeField]
    private GameObject panelLoad;

    [SerializeField]
    private GameObject panelWarning;

    /// <summary>
    /// The cameras the whole base may hold, handed to MaxRoomUI when editing starts.
    /// </summary>
    [SerializeField]
    private int limitCameras = 3;

    private Transform selectObject;

    private ObjectImgPosition imgObject;

    void Awake()
    {
        instance = this;
    }

    public void Change(bool value)
    {
        ControlGame.instance.Type(value ? ControlGame.TypeGame.ChangeBase : ControlGame.TypeGame.Menu);
        EnableButtonObjects(value);
        MaxRoomUI.instance.SetLimitCameras(limitCameras);
        if (!value)
        {
            SelectObject(null, null, false);
        }
    }

    /// <summary>
    /// The previous object is released before the new one is opened; false only releases.
    /// </summary>
    public void SelectObject(Transform obj, ObjectImgPosition img, bool value)
    {
        if (imgObject != null)
        {
            imgObject.Active(false);
        }

        selectObject = value ? obj : null;
        imgObject = value ? img : null;

        if (imgObject != null)
        {
            imgObject.Active(true);
        }

        buttonPatrol.SetActive(value && enemyPatrolStart);
        enemyPatrolStart = false;
    }

    public ObjectImgPosition ImgOject()
    {
        return imgObject;
    }

    public void EnableButtonObjects(bool value)
    {
        for (int i = 0; i < ControlGame.instance.objsPos.Count; i++)
        {
            if (ControlGame.instance.objsPos[i] != null)
            {
                ControlGame.instance.objsPos[i].ImgActive(value);
            }
        }
    }

    /// <summary>
    /// Shows the warning when a placed object stands on a red spot or a room is over its limits.
    /// </summary>
    public void CheckAllFurnitures()
    {
        bool good = true;
        for (int i = 0; i < ControlGame.instance.objsPos.Count; i++)
        {
            if (ControlGame.instance.objsPos[i] != null && !ControlGame.instance.objsPos[i].saved)
            {
                good = false;
            }
        }

        limitRoom = MaxRoomUI.instance.CheckAllRooms() || MaxRoomUI.instance.CheckAllRoomsBarrel() || MaxRoomUI.instance.CheckAllRoomsCamera();
        if (limitRoom)
        {
            good = false;
        }

        panelWarning.SetActive(!good);
    }

    public void LoadAnsewerServer(bool value)
    {
        panelLoad.SetActive(value);
    }
}
