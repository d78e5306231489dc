/*
 * Shows the placement limits for the base editor and answers whether furniture is already counted
 * by some room. Rooms subscribe to the static myUpdate event and Move raises it; each room holding
 * the active object then calls SetDataRoom, which recounts cameras across the whole base, updates
 * the three limit labels and sets PositionObject.limitRoom. Guns and barrels share each room's
 * maxRoom cap, while cameras use one base-wide limit set through SetLimitCameras. The Free methods
 * let MaxRoom skip objects already listed, and the CheckAllRooms methods rebuild every room's list
 * to test whether any limit is exceeded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MaxRoomUI : MonoBehaviour
{
    public static MaxRoomUI instance;
    [SerializeField]
    Text maxRoomText;
    [SerializeField]
    Text maxCamera;

    public Text maxBarrel;

    [SerializeField]
    Color access;
    [SerializeField]
    Color notAccess;

    /// <summary>
    /// The last shown strings and room id let SetDataRoom skip relabeling when nothing changed.
    /// </summary>
    string lastString;
    string textRoomString;

    string lastStringBarrel;
    string textRoomStringBarrel;

    string lastStringCamera;
    string textRoomStringCamera;
    int lastIdRoom;


    int idRoom;

    /// <summary>
    /// Stays 0 until SetLimitCameras runs, so any counted camera shows as over the limit before
    /// then.
    /// </summary>
    int limitCameras;


    [HideInInspector]
    public List<GameObject> listCamera = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    public delegate void MyUpdate();
    /// <summary>
    /// Move invokes this directly, so at least one enabled MaxRoom must be subscribed when it runs;
    /// with no subscriber the event is null and the call throws.
    /// </summary>
    public static event MyUpdate myUpdate;

    public void SetDataRoom(int gun,int id,int barrel)
    {
        CheckCamera();
        idRoom = id;
        textRoomString = gun + " / " + ControlGame.instance.baseObject.listMaxRoom[idRoom].maxRoom;
        textRoomStringBarrel = barrel + " / " + ControlGame.instance.baseObject.listMaxRoom[idRoom].maxRoom;
        textRoomStringCamera = listCamera.Count + " / " + limitCameras;
        // limitRoom is set on every call: e.g. 3 guns against maxRoom 2 makes it true, and the
        // label reads "3 / 2" in the notAccess color.
        if (gun > ControlGame.instance.baseObject.listMaxRoom[idRoom].maxRoom || barrel > ControlGame.instance.baseObject.listMaxRoom[idRoom].maxRoom || listCamera.Count>limitCameras)
        {
            PositionObject.instance.limitRoom = true;
        }
        else
        {
            PositionObject.instance.limitRoom = false;
        }

        // Colors, texts and the editor ID check run only when a string or the room id differs from
        // the last shown ones.
        if (lastString != textRoomString || idRoom != lastIdRoom || lastStringBarrel != textRoomStringBarrel || lastStringCamera != textRoomStringCamera)
        {
            maxRoomText.color = gun <= ControlGame.instance.baseObject.listMaxRoom[idRoom].maxRoom ? access : notAccess;
            maxRoomText.text = textRoomString;

            maxBarrel.color = barrel <= ControlGame.instance.baseObject.listMaxRoom[idRoom].maxRoom ? access : notAccess;
            maxBarrel.text = textRoomStringBarrel;

            maxCamera.color = listCamera.Count <= limitCameras ? access : notAccess;
            maxCamera.text = textRoomStringCamera;

            lastString = textRoomString;
            lastStringBarrel = textRoomStringBarrel;
            lastStringCamera = textRoomStringCamera;
            lastIdRoom = idRoom;

            CheckWarning();

        }
    }
    void CheckCamera()
    {
        listCamera.Clear();
        // Counts cameras over every registered room, not just idRoom; FreeCam drops repeats from
        // boxes that overlap, so each camera counts once.
        for (int i = 0; i < ControlGame.instance.baseObject.listMaxRoom.Length; i++)
        {
            if (ControlGame.instance.baseObject.listMaxRoom[i] != null)
            {
                for (int i2 = 0; i2 < ControlGame.instance.baseObject.listMaxRoom[i].col.Length; i2++)
                {
                    Collider[] hitColliders = Physics.OverlapBox(ControlGame.instance.baseObject.listMaxRoom[i].col[i2].center, ControlGame.instance.baseObject.listMaxRoom[i].col[i2].size, Quaternion.Euler(Vector3.zero), ControlGame.instance.baseObject.listMaxRoom[i].targetMask);
                    for (int i3 = 0; i3 < hitColliders.Length; i3++)
                    {
                        if (hitColliders[i3].gameObject.GetComponent<ObjectImgPosition>() != null)
                        {
                            if (hitColliders[i3].gameObject.GetComponent<ObjectImgPosition>()._camera && FreeCam(hitColliders[i3].gameObject))
                            {
                                listCamera.Add(hitColliders[i3].gameObject);
                            }
                        }

                    }
                }


            }


        }
    }

    /// <summary>
    /// Base-wide camera cap used by SetDataRoom and CheckAllRoomsCamera.
    /// </summary>
    public void SetLimitCameras(int value)
    {
        limitCameras = value;
    }

    public void SetListObjectCamera(GameObject obj)
    {
        for (int i = 0; i < ControlGame.instance.baseObject.listMaxRoom.Length; i++)
        {
            if (ControlGame.instance.baseObject.listMaxRoom[i] != null)
            {
                // Every room gets the same object, so MaxRoom._Update reports from whichever room
                // contains it.
                ControlGame.instance.baseObject.listMaxRoom[i].objCamera = obj;
            }
        }
    }

    void CheckWarning()
    {
        if (Application.isEditor)
        {
            List<int> listWarning = new List<int>();
            for (int i = 0; i < ControlGame.instance.baseObject.listMaxRoom.Length; i++)
            {
                if (ControlGame.instance.baseObject.listMaxRoom[i] != null)
                {
                    listWarning.Add(ControlGame.instance.baseObject.listMaxRoom[i].id);
                }
            }
            // Editor-only: logs when the non-null rooms carry fewer than ten distinct ids.
            if (listWarning.Distinct().Count() < 10)
            {
                Debug.Log("Same ID in MaxRoom script!");
            }
        }
    }

    public bool FreeGun(GameObject obj)
    {

        // No early exit: ret only goes from true to false, so the result is false once any room's
        // gun list holds obj, and true otherwise, including when no room is registered.
        bool ret = true;
        for (int i = 0; i < ControlGame.instance.baseObject.listMaxRoom.Length; i++)
        {
            if (ControlGame.instance.baseObject.listMaxRoom[i] != null)
            {
                for (int i2 = 0; i2 < ControlGame.instance.baseObject.listMaxRoom[i].listObj.Count; i2++)
                {

                    if (obj == ControlGame.instance.baseObject.listMaxRoom[i].listObj[i2])
                    {
                        ret = false;
                    }
                }
            }
        }

        return ret;
    }


    public bool FreeBarrel(GameObject obj)
    {

        bool ret = true;
        for (int i = 0; i < ControlGame.instance.baseObject.listMaxRoom.Length; i++)
        {
            if (ControlGame.instance.baseObject.listMaxRoom[i] != null)
            {
                for (int i2 = 0; i2 < ControlGame.instance.baseObject.listMaxRoom[i].listObjBarrel.Count; i2++)
                {

                    if (obj == ControlGame.instance.baseObject.listMaxRoom[i].listObjBarrel[i2])
                    {
                        ret = false;
                    }
                }
            }
        }

        return ret;
    }


    public bool FreeCamera(GameObject obj)
    {

        bool ret = true;
        for (int i = 0; i < ControlGame.instance.baseObject.listMaxRoom.Length; i++)
        {
            if (ControlGame.instance.baseObject.listMaxRoom[i] != null)
            {
                for (int i2 = 0; i2 < ControlGame.instance.baseObject.listMaxRoom[i].listCamera.Count; i2++)
                {
                    if (obj == ControlGame.instance.baseObject.listMaxRoom[i].listCamera[i2])
                    {
                        ret = false;
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Checks only this component's own camera list, which CheckCamera is filling.
    /// </summary>
    public bool FreeCam(GameObject obj)
    {
        bool ret = true;
        for (int i = 0; i < listCamera.Count; i++)
        {
            if (obj == listCamera[i])
            {
                ret = false;
            }
        }
        return ret;
    }

    public bool CheckAllRooms()
    {
        bool ret = false;
        for (int i = 0; i < ControlGame.instance.baseObject.listMaxRoom.Length; i++)
        {
            if (ControlGame.instance.baseObject.listMaxRoom[i] != null)
            {
                // Calling Check rebuilds that room's gun list as a side effect; the result is true
                // if any room is over its maxRoom.
                if (ControlGame.instance.baseObject.listMaxRoom[i].Check() > ControlGame.instance.baseObject.listMaxRoom[i].maxRoom)
                {
                    ret = true;
                }
            }
        }
        return ret;
    }

    public bool CheckAllRoomsBarrel()
    {
        bool ret = false;
        for (int i = 0; i < ControlGame.instance.baseObject.listMaxRoom.Length; i++)
        {
            if (ControlGame.instance.baseObject.listMaxRoom[i] != null)
            {
                // Barrels are held to the same maxRoom as guns.
                if (ControlGame.instance.baseObject.listMaxRoom[i].CheckBarrel() > ControlGame.instance.baseObject.listMaxRoom[i].maxRoom)
                {
                    ret = true;
                }
            }
        }
        return ret;
    }


    public bool CheckAllRoomsCamera()
    {
        bool ret = false;
        for (int i = 0; i < ControlGame.instance.baseObject.listMaxRoom.Length; i++)
        {
            if (ControlGame.instance.baseObject.listMaxRoom[i] != null)
            {
                // Each room's own camera count is compared with limitCameras here, whereas
                // SetDataRoom compares the total over all rooms.
                if (ControlGame.instance.baseObject.listMaxRoom[i].CheckCamera() > limitCameras)
                {
                    ret = true;
                }
            }
        }
        return ret;
    }

    public void Move()
    {
        myUpdate();
    }
}
