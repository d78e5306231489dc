/*
 * Places a buildable object and checks where it may go, either as a preview ("ghost") or as a
 * placed piece registered with ControlGame. The object is tinted green or red: placed pieces turn
 * red when floor is false, and triggers turn them red on tagged obstacles. The colour also sets
 * the saved flag. Active switches between editing and placed mode by showing the image and
 * swapping the colliders. For camera ghosts, Update casts rays each frame to the nearest wall and
 * turns the parent to face it. SetPosCamera then moves the parent onto that wall point and stops
 * the raycasting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ObjectImgPosition : MonoBehaviour
{
    /// <summary>
    /// Ghost instances skip registration in Start, draw the wall line instead, and are never forced
    /// to red by the floor flag in SetColor.
    /// </summary>
    [SerializeField] private bool ghost;
    [SerializeField] private GameObject img;
    public BoxCollider colliderButton;
    [SerializeField] private MeshRenderer[] _meshs;
    private Renderer _renderer;
    public MeshRenderer _meshBox;
    /// <summary>
    /// Set to true in Start and written from outside; while false, SetColor paints a non-ghost
    /// object red whatever colour is asked for.
    /// </summary>
    [HideInInspector] public bool floor;
    [SerializeField] private ColliderObj colliders;
    [SerializeField] private bool rb;
    public bool gun;
    public bool electro;
    public bool generator;
    public bool limit;
    public bool barrel;
    public FieldOfView field;
    /// <summary>
    /// False only while the latest SetColor applied _red; Active resets it to true.
    /// </summary>
    [HideInInspector] public bool saved = true;
    private bool firstCreate = true;

    [HideInInspector] public bool posCamera;
    [Header("Camera"), Space(15)]
    public bool _camera;
    public Transform rayWall;
    public LineRenderer line;
    [SerializeField] private LayerMask layerWall;
    [HideInInspector] public Vector3 posWhite;
    [HideInInspector] public Vector3 posGreen;
    [HideInInspector] public Vector3 posBlue;
    [HideInInspector] public Vector3 posRed;
    /// <summary>
    /// Distances from this transform to the last wall hit in each of the four ray directions, or
    /// 200 when the ray hit something not named "Wall". A ray that hits nothing leaves the previous
    /// value in place.
    /// </summary>
    private float white;
    private float green;
    private float blue;
    private float red;
    public Color _green;
    public Color _red;

    [SerializeField] private GameObject[] objFindChild;
    private Vector3 size;
    private Vector3 center;
    [SerializeField] LayerMask targetMask;
    private Transform[] childObject;
    /// <summary>
    /// Editing state set by Active; SetColor, TrStay and TrExit do nothing while it is false.
    /// </summary>
    private bool current;
    /// <summary>
    /// Last wall point and facing picked by Update, restored by SetPosCamera when no distance is
    /// strictly smallest.
    /// </summary>
    private Vector3 lastGoodPos;
    private Quaternion lastGoodRot;
    /// <summary>
    /// Set by SetPosCamera; once true, Update stops tracking walls for good.
    /// </summary>
    private bool installCam = false;

    void OnEnable()
    {
        TiminigUpdate.myUpdate += _Update;
    }

    void OnDisable()
    {
        TiminigUpdate.myUpdate -= _Update;
    }

    [System.Serializable]
    public class ColliderObj
    {
        public BoxCollider[] box;
        public MeshCollider[] mesh;
        public CapsuleCollider[] capsule;
        public NavMeshObstacle navMesh;
    }

    void Start()
    {
        // SetActive(false) does not end this method, so the rest of Start still runs in these
        // modes.
        if (ControlGame._typeGame == ControlGame.TypeGame.Game || ControlGame._typeGame == ControlGame.TypeGame.WatchBase || ControlGame._typeGame == ControlGame.TypeGame.TestBase)
            this.gameObject.SetActive(false);

        floor = true;
        if (!ghost)
        {
            img.SetActive(false);
            _meshBox.enabled = false;
            ControlGame.instance.SetObjImgPos(this);
        }
        else
            LineActive(true);
        if (_renderer == null && img != null)
            _renderer = img.GetComponent<Renderer>();
        Enable(false);

        List<CapsuleCollider> _capsule = new List<CapsuleCollider>();
        List<BoxCollider> _box = new List<BoxCollider>();

        for (int x = 0; x < objFindChild.Length; x++)
        {
            CapsuleCollider[] _capC = objFindChild[x].GetComponents<CapsuleCollider>();
            BoxCollider[] _boxC = objFindChild[x].GetComponents<BoxCollider>();
            for (int i = 0; i < _capC.Length; i++)
                _capsule.Add(_capC[i]);
            for (int i = 0; i < _boxC.Length; i++)
                _box.Add(_boxC[i]);
        }
        // Only when helper objects are listed do their box and capsule colliders replace the
        // serialized arrays; mesh colliders and the obstacle are kept.
        if (objFindChild.Length > 0)
        {
            colliders.capsule = new CapsuleCollider[_capsule.Count];
            for (int i = 0; i < _capsule.Count; i++) colliders.capsule[i] = _capsule[i];
            colliders.box = new BoxCollider[_box.Count];
            for (int i = 0; i < _box.Count; i++) colliders.box[i] = _box[i];
        }
    }

    public void Active(bool _open)
    {
        // current is set before SetColor because SetColor returns early while it is false, so
        // closing (_open false) leaves the tint unchanged.
        current = _open;
        SetColor(_green);
        if (img != null)
            img.SetActive(_open);

        // While open, every collider and the nav obstacle are off, and they come back on when
        // closed.
        for (int i = 0; i < colliders.box.Length; i++)
            colliders.box[i].enabled = !_open;
        for (int i = 0; i < colliders.mesh.Length; i++)
            colliders.mesh[i].enabled = !_open;
        for (int i = 0; i < colliders.capsule.Length; i++)
            colliders.capsule[i].enabled = !_open;
        if (colliders.navMesh != null)
            colliders.navMesh.enabled = !_open;
        // Set after SetColor, so opening always counts as saved even if the tint came out red.
        saved = true;

        if (rb && transform.parent.GetComponent<Rigidbody>() != null)
            transform.parent.GetComponent<Rigidbody>().isKinematic = _open;
    }

    public void Enable(bool value)
    {

    }
    public void ImgActive(bool value)
    {
        img.SetActive(value);
        // The selection tint is applied only when showing the image on an object that is not being
        // edited.
        if (_renderer != null && value && !current)
        {
            _renderer.material.SetColor("_TintColor", PositionObject.instance.selectColor);
        }
    }

    public void SetColor(Color _color)
    {
        if (!current) return;
        // Example: a non-ghost with floor false asked for _green gets _red, and saved becomes
        // false.
        if (!ghost) _color = floor ? _color : _red;
        if (_renderer != null) _renderer.material.SetColor("_TintColor", _color);
        else
        {
            for (int i = 0; i < _meshs.Length; i++)
            {
                _meshs[i].material.SetColor("_TintColor", _color);
            }
        }
        saved = (_color == _red) ? false : true;
    }

    void _Update()
    {

    }

    public void SetPosCamera()
    {
        if (_camera)
        {
            // Uses the distances from the last Update. Example: white 3, green 5, blue 200, red 4
            // picks the forward point. Ties, or a green that is not strictly smallest, fall
            // through to the else branch. Rotation is not changed in the four branches and stays
            // as Update left it.
            if (white < green && white < red && white < blue)
                transform.parent.position = new Vector3(posWhite.x, 0, posWhite.z);
            else if (white > green && green < red && green < blue)
                transform.parent.position = new Vector3(posGreen.x, 0, posGreen.z);
            else if (blue < red && blue < white && blue < green)
                transform.parent.position = new Vector3(posBlue.x, 0, posBlue.z);
            else if (red < blue && red < white && red < green)
                transform.parent.position = new Vector3(posRed.x, 0, posRed.z);
            else
            {
                transform.parent.rotation = lastGoodRot;
                // Drops the height to 0 just like the branches above, so the stored rayWall height
                // is not used here.
                transform.parent.position = new Vector3(lastGoodPos.x, 0, lastGoodPos.z);
            }
            // Stops Update's raycasting and hides the guide line, fixing the camera where it is.
            installCam = true;
            LineActive(false);
        }
    }
    void Update()
    {
        // Runs only for a camera ghost that SetPosCamera has not yet fixed in place.
        if (_camera && ghost && !installCam)
        {
            RaycastHit hit;
            // The four casts go forward, back, right and left from rayWall, up to 2000 units on
            // layerWall; each records its hit point and distance to this transform.
            if (Physics.Raycast(rayWall.position, rayWall.forward, out hit, 2000, layerWall))
            {
                if (hit.collider.gameObject.name == "Wall")
                {
                    posWhite = hit.point;
                    Debug.DrawLine(rayWall.position, hit.point, Color.white);
                    white = (posWhite - transform.position).magnitude;
                }
                else white = 200;
            }
            if (Physics.Raycast(rayWall.position, -rayWall.forward, out hit, 2000, layerWall))
            {
                if (hit.collider.gameObject.name == "Wall")
                {
                    posGreen = hit.point;
                    Debug.DrawLine(rayWall.position, hit.point, Color.green);
                    green = (posGreen - transform.position).magnitude;
                }
                else green = 200;
            }
            if (Physics.Raycast(rayWall.position, rayWall.right, out hit, 2000, layerWall))
            {
                if (hit.collider.gameObject.name == "Wall")
                {
                    posBlue = hit.point;
                    Debug.DrawLine(rayWall.position, hit.point, Color.blue);
                    blue = (posBlue - transform.position).magnitude;
                }
                else blue = 200;
            }
            if (Physics.Raycast(rayWall.position, -rayWall.right, out hit, 2000, layerWall))
            {
                if (hit.collider.gameObject.name == "Wall")
                {
                    posRed = hit.point;
                    Debug.DrawLine(rayWall.position, hit.point, Color.red);
                    red = (posRed - transform.position).magnitude;
                }
                else red = 200;
            }
            // The closest wall sets the facing. Forward keeps this object's yaw, while back, right
            // and left add 180, 90 and -90 to it. lastGoodPos keeps rayWall's height
            // for the line, while SetPosCamera uses y 0.
            if (white < green && white < red && white < blue)
            {
                lastGoodRot = transform.parent.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
                lastGoodPos = new Vector3(posWhite.x, rayWall.position.y, posWhite.z);
                SetLine(lastGoodPos);
            }
            else if (white > green && green < red && green < blue)
            {
                lastGoodRot = transform.parent.rotation = Quaternion.Euler(0, transform.eulerAngles.y + 180, 0);
                lastGoodPos = new Vector3(posGreen.x, rayWall.position.y, posGreen.z);
                SetLine(lastGoodPos);
            }
            else if (blue < red && blue < white && blue < green)
            {
                lastGoodRot = transform.parent.rotation = Quaternion.Euler(0, transform.eulerAngles.y + 90, 0);
                lastGoodPos = new Vector3(posBlue.x, rayWall.position.y, posBlue.z);
                SetLine(lastGoodPos);
            }
            else if (red < blue && red < white && red < green)
            {
                lastGoodRot = transform.parent.rotation = Quaternion.Euler(0, transform.eulerAngles.y - 90, 0);
                lastGoodPos = new Vector3(posRed.x, rayWall.position.y, posRed.z);
                SetLine(lastGoodPos);
            }

            // Casts down onto the Floor layer from a point 0.3 up and 0.2 forward in local space. A
            // hit tagged Floor gives green, and anything else gives red.
            RaycastHit floorHit;
            if (Physics.Raycast(transform.position + transform.TransformDirection(new Vector3(0, 0.3f, 0.2f)), -transform.up, out floorHit,
                2000, 1 << LayerMask.NameToLayer("Floor")))
            {
                SetColor(floorHit.collider.gameObject.CompareTag("Floor") ? _green : _red);
            }
        }
    }


    public void SetLine(Vector3 pos)
    {
        // The line always starts at rayWall's current position.
        line.SetPosition(0, rayWall.position);
        line.SetPosition(1, pos);
    }

    public void LineActive(bool value)
    {
        if (line != null)
            line.enabled = value;
    }


    private void OnTriggerStay(Collider other)
    {
        // Triggers count only in ChangeBase mode, and when an image exists, only while it is
        // shown.
        if (ControlGame._typeGame != ControlGame.TypeGame.ChangeBase) return;
        if (img != null)
        {
            if (img.activeSelf) TrStay(other);
        }
        else TrStay(other);

    }

    void TrStay(Collider other)
    {
        if (!current) return;
        // Camera objects ignore obstacles; everything else turns red on touching an "Obstacle" or
        // "ButtonObj" object.
        if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && !_camera)
        {
            if (other.gameObject.CompareTag("Obstacle") || other.gameObject.CompareTag("ButtonObj"))
            {
                SetColor(_red);
            }
        }

        // Guns are also kept out of "TeleportZone" objects.
        if (gun && ControlGame._typeGame == ControlGame.TypeGame.ChangeBase)
        {
            if (other.gameObject.CompareTag("TeleportZone"))
            {
                SetColor(_red);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (ControlGame._typeGame != ControlGame.TypeGame.ChangeBase) return;
        if (img != null)
        {
            if (img.activeSelf) TrExit(other);
        }
        else TrExit(other);
    }
    void TrExit(Collider other)
    {
        if (!current) return;
        if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && !_camera)
        {
            if (other.gameObject.CompareTag("Obstacle") || other.gameObject.CompareTag("ButtonObj"))
            {
                // Leaving a blocker asks for green, which SetColor still turns red for a non-ghost
                // off the floor.
                SetColor(_green);
            }
        }

        if (gun && ControlGame._typeGame == ControlGame.TypeGame.ChangeBase)
        {
            if (other.gameObject.CompareTag("TeleportZone"))
            {
                SetColor(_green);
            }
        }
    }
}
