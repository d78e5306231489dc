/*
 * Counts the furniture inside one room of the player's base so the base editor can cap guns,
 * barrels and cameras per room. Start puts the component into ControlGame's listMaxRoom at index
 * id and adds its NavMeshSurface, except in tutorials and mini games. While enabled, _Update is
 * subscribed to MaxRoomUI.myUpdate; each time that event fires in ChangeBase mode the room
 * rebuilds its gun and barrel lists from box overlaps and, if the placed object, the ghost or the
 * camera object lies inside, sends the counts to MaxRoomUI.SetDataRoom. Check, CheckBarrel and
 * CheckCamera each rebuild one list for base-wide validation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MaxRoom : MonoBehaviour
{
    [Space(10)]
    public int maxRoom;
    public int id;
    public LayerMask targetMask;
    [HideInInspector]
    public List<GameObject> listObj = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listObjBarrel = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listCamera = new List<GameObject>();


    /// <summary>
    /// Boxes are in world space and axis aligned, since OverlapBox gets an identity rotation; size
    /// is passed as Unity's half extents, so each box spans twice size.
    /// </summary>
    public Colliders[] col;

    [System.Serializable]
    public class Colliders
    {
        public Vector3 center;
        public Vector3 size;
    }
    [HideInInspector]
    public GameObject objCamera;

    /// <summary>
    /// Set during one _Update when the placed object, the furniture ghost or the camera object is
    /// among the hits.
    /// </summary>
    bool send;
    private void OnEnable()
    {
        MaxRoomUI.myUpdate += _Update;
    }

    private void OnDisable()
    {
        MaxRoomUI.myUpdate -= _Update;
    }

    void Start()
    {
        if (!TutorialGame.Tutorial.Check() && !ControlGame.miniGame && !TutorialGame.Tutorial.MiniTutorial())
        {
            // id must be a valid index into listMaxRoom; two rooms with the same id overwrite each
            // other there.
            ControlGame.instance.baseObject.listMaxRoom[id] = this;

            ControlGame.instance.surfaces.Add(gameObject.GetComponent<NavMeshSurface>());
        }
    }

    void _Update()
    {
        if(ControlGame._typeGame != ControlGame.TypeGame.ChangeBase)
        {
            return;
        }
        // Lists are cleared before the scan, and FreeGun and FreeBarrel check every room's list,
        // this one included, so an object hit by two overlapping boxes, or already listed by
        // another room, is counted only once.
        listObj.Clear();
        listObjBarrel.Clear();
        send = false;
        for (int i = 0; i < col.Length; i++)
        {
            
            Collider[] hitColliders = Physics.OverlapBox(col[i].center, col[i].size, Quaternion.Euler(Vector3.zero), targetMask);

            for (int i2 = 0; i2 < hitColliders.Length; i2++)
            {
                if (hitColliders[i2].gameObject.GetComponent<ObjectImgPosition>() != null)
                {
                    if (hitColliders[i2].gameObject.GetComponent<ObjectImgPosition>().limit && MaxRoomUI.instance.FreeGun(hitColliders[i2].gameObject))
                    {
                        listObj.Add(hitColliders[i2].gameObject);
                    }

                    if (hitColliders[i2].gameObject.GetComponent<ObjectImgPosition>().barrel && MaxRoomUI.instance.FreeBarrel(hitColliders[i2].gameObject))
                    {
                        listObjBarrel.Add(hitColliders[i2].gameObject);
                    }
                }

            }
            for (int i3 = 0; i3 < hitColliders.Length; i3++)
            {
                if (hitColliders[i3].gameObject.GetComponent<ObjectImgPosition>() != null)
                {
                    if(PositionObject.instance.ImgOject() != null)
                    {

                        if (hitColliders[i3].gameObject.GetComponent<ObjectImgPosition>() == PositionObject.instance.ImgOject())
                        {
                            send = true;
                        }
                    }
                    if (CreateFurniture.instance.ImgGhost() != null)
                    {
                        if (hitColliders[i3].gameObject.GetComponent<ObjectImgPosition>() == CreateFurniture.instance.ImgGhost())
                        {
                            send = true;
                        }
                    }
                }
                // Any hit equal to objCamera, which MaxRoomUI.SetListObjectCamera gives to every
                // room, also triggers the report, as long as FallowCamera.ColliderCamera returns
                // something.
                if (FallowCamera.instance.ColliderCamera() != null)
                {
                    if (objCamera == hitColliders[i3].gameObject)
                    {
                        send = true;
                    }
                }
            }

        }




        if (send)
        {
            // Only a room holding the active object reports, so the UI shows that room's counts
            // and sets PositionObject.limitRoom from them.
            MaxRoomUI.instance.SetDataRoom(listObj.Count, id, listObjBarrel.Count);
        }

        // Called on every ChangeBase update, whether or not this room reported.
        FallowCamera.instance.SetObjCollider();
    }

    /// <summary>
    /// Rebuilds only listObj and returns its size; FreeGun still reads the other rooms' lists as
    /// they stand, so an object already listed by another room is not counted here.
    /// </summary>
    public int Check()
    {
        listObj.Clear();
        for (int i = 0; i < col.Length; i++)
        {
            Collider[] hitColliders = Physics.OverlapBox(col[i].center, col[i].size, Quaternion.Euler(Vector3.zero), targetMask);
            for (int i2 = 0; i2 < hitColliders.Length; i2++)
            {
                if (hitColliders[i2].gameObject.GetComponent<ObjectImgPosition>() != null)
                {
                    if (hitColliders[i2].gameObject.GetComponent<ObjectImgPosition>().limit && MaxRoomUI.instance.FreeGun(hitColliders[i2].gameObject))
                    {
                        listObj.Add(hitColliders[i2].gameObject);
                    }
                }

            }
        }
        return listObj.Count;

    }

    public int CheckBarrel()
    {
        listObjBarrel.Clear();
        for (int i = 0; i < col.Length; i++)
        {
            Collider[] hitColliders = Physics.OverlapBox(col[i].center, col[i].size, Quaternion.Euler(Vector3.zero), targetMask);
            for (int i2 = 0; i2 < hitColliders.Length; i2++)
            {
                if (hitColliders[i2].gameObject.GetComponent<ObjectImgPosition>() != null)
                {
                    if (hitColliders[i2].gameObject.GetComponent<ObjectImgPosition>().barrel && MaxRoomUI.instance.FreeBarrel(hitColliders[i2].gameObject))
                    {
                        listObjBarrel.Add(hitColliders[i2].gameObject);
                    }
                }

            }



        }
        return listObjBarrel.Count;

    }


    public int CheckCamera()
    {
        listCamera.Clear();
        for (int i = 0; i < col.Length; i++)
        {
            Collider[] hitColliders = Physics.OverlapBox(col[i].center, col[i].size, Quaternion.Euler(Vector3.zero), targetMask);
            for (int i2 = 0; i2 < hitColliders.Length; i2++)
            {
                if (hitColliders[i2].gameObject.GetComponent<ObjectImgPosition>() != null)
                {
                    if (hitColliders[i2].gameObject.GetComponent<ObjectImgPosition>()._camera && MaxRoomUI.instance.FreeCamera(hitColliders[i2].gameObject))
                    {
                        listCamera.Add(hitColliders[i2].gameObject);
                    }
                }

            }



        }
        return listCamera.Count;

    }
}
