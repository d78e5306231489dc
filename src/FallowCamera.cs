/*
 * Drives one camera that follows a helper transform, with two regimes chosen by
 * ControlGame._typeGame. In Menu, ChangeBase and WatchBase, SetTargetConsole places playerTarget
 * at height distance, Move pans it inside the border rectangle, and Update turns it around a pivot
 * ahead of it. In Game and TestBase, _Start builds helpers behind the player and the drone, and
 * Update chases whichever one matches target while turning both by the same angle. On any frame
 * the camera's rotation changed it snaps to the helper; otherwise it lerps toward it. DownClick
 * followed by UpClick forms a tap on a tagged object, which opens a menu or selects the object for
 * placement.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using BaseSaveSystem;
public class FallowCamera : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to whichever camera woke most recently; other code reaches
    /// this component through it.
    /// </summary>
    public static FallowCamera instance;

    [HideInInspector]
    public Transform myTransform;

    /// <summary>
    /// Height added along the helper's up axis after it is pulled back by distance in the game
    /// modes.
    /// </summary>
    public float offsetY;
    /// <summary>
    /// Yaw given to helpers when they are created; after that, Update keeps each helper's own yaw.
    /// </summary>
    public float rotY;
    Vector3 offsetM;

    /// <summary>
    /// In the game modes this is the pull-back behind the followed object; in the menu modes it is
    /// the fixed camera height.
    /// </summary>
    public float distance = 10;
    /// <summary>
    /// Pitch reapplied to the helpers every frame, so rotation input can only change yaw.
    /// </summary>
    public float rotX = 50;
    /// <summary>
    /// Awake replaces the inspector value with 50; it scales the menu-mode rotation and the editor
    /// scroll-wheel rotation.
    /// </summary>
    public float speedRotArround = 100;

    /// <summary>
    /// Update multiplies this by 10 as the lerp rate toward the player or drone helper; at 1 and 60
    /// fps that gives t ≈ 0.167 per frame.
    /// </summary>
    public float speedChange = 1;

    /// <summary>
    /// Awake sets this to 10; it is the lerp rate on frames where the camera rotation did not
    /// change.
    /// </summary>
    public float speedFinger = 1;

    [HideInInspector]
    public Transform target;

    Camera cam;

    Transform lastTarget;

    public float speedDeltaMouse = 10f;

    /// <summary>
    /// Start overwrites this from SettingGame.mouseCamera; in the editor, true means the scroll
    /// wheel rotates, false means TouchPanel deltas do.
    /// </summary>
    [SerializeField]
    bool mouseRotation = true;

    /// <summary>
    /// Pose the camera copies in the menu modes, and in game while the player is the target.
    /// </summary>
    Transform playerTarget;

    /// <summary>
    /// Rotated by the same angle as playerTarget every frame, so switching target between player
    /// and drone keeps the same yaw.
    /// </summary>
    Transform droneTarget;

    /// <summary>
    /// Panned by MoveLevel inside the box from StartMove; Update copies playerTarget's position
    /// into it while the player is the target.
    /// </summary>
    Transform fingerTarget;

    Vector3 dronePos;

    Vector3 playerPos;

    /// <summary>
    /// Rotation from the previous frame; a difference means the view is turning, and the camera
    /// then snaps to the helper instead of lerping.
    /// </summary>
    Quaternion lastRotation;

    [Header("Border")]
    [SerializeField]
    private Vector4 border;

    [SerializeField]
    private float speed = 10f;

    [SerializeField]
    private LayerMask layerButton;

    /// <summary>
    /// Name of the tagged object hit on press; UpClick requires the release hit to carry the same
    /// name, so pressing one button and releasing on another does nothing.
    /// </summary>
    string nameDownClick = string.Empty;

    /// <summary>
    /// Armed by DownClick and cleared by Move, by a small MoveLevel delta in ChangeBase, and at the
    /// end of UpClick.
    /// </summary>
    bool openPanel = false;

    [HideInInspector]
    public bool button = true;

    /// <summary>
    /// Caches components, registers the singleton, picks 30 or 60 fps from the saved "30FPS" flag
    /// (1 means 30) outside the editor, and enables post-processing per the settings.
    /// </summary>
    private void Awake()
    {
        myTransform = GetComponent<Transform>();
        instance = this;

        if (!Application.isEditor)
        {
            Application.targetFrameRate = PlayerSave.GetInt("30FPS") == 1 ? 30 : 60;
        }
        cam = GetComponent<Camera>();

        // move is static, so every camera that wakes resets the shared gate to true.
        move = true;
        speedRotArround = 50;
        speedFinger = 10;

        if (GetComponent<PostProcessingBehaviour>() != null)
        {
            GetComponent<PostProcessingBehaviour>().enabled = SettingGame.effectCamera;
        }
    }

    /// <summary>
    /// Seconds accumulated with Time.deltaTime while the player is the target; timeDrone does the
    /// same for the drone, and allTime counts every frame with any target set.
    /// </summary>
    public float timeHumam;

    public float timeDrone;

    public float allTime;

    [HideInInspector]
    public bool finger;
    [HideInInspector]
    public bool fingerMove;

    [HideInInspector]
    public bool setMoveCamera;

    [SerializeField]
    private bool tutorial;

    /// <summary>
    /// Menu and WatchBase place the helper at once; Game and TestBase wait for an external _Start
    /// call, which needs PlayerController.instance.
    /// </summary>
    private void Start()
    {
        if (ControlGame._typeGame == ControlGame.TypeGame.Menu || ControlGame._typeGame == ControlGame.TypeGame.WatchBase)
        {
            SetTargetConsole();
        }

        mouseRotation = SettingGame.mouseCamera;
    }

    /// <summary>
    /// Helpers start at the player's ground point (y 0), moved back by distance along forward and
    /// up by offsetY before their rotation is set, so an identity forward (+Z) applies. Example:
    /// player (5,2,8), distance 10, offsetY 7 gives (5,7,-2).
    /// </summary>
    public void _Start()
    {
        if (ControlGame._typeGame == ControlGame.TypeGame.Game || ControlGame._typeGame == ControlGame.TypeGame.TestBase)
        {
            target = PlayerController.instance.myTransform;
            lastTarget = target;
            playerTarget = new GameObject("PlayerTargetCamera").transform;
            droneTarget = new GameObject("DroneTargetCamera").transform;
            fingerTarget = new GameObject("FingerTargetCamera").transform;
            playerTarget.position = new Vector3(PlayerController.instance.myTransform.position.x, 0, PlayerController.instance.myTransform.position.z);
            playerTarget.position = playerTarget.position - playerTarget.forward * distance + playerTarget.up * offsetY;
            playerTarget.rotation = Quaternion.Euler(rotX, rotY, 0);
            droneTarget.position = new Vector3(PlayerController.instance.myTransform.position.x, 0, PlayerController.instance.myTransform.position.z);
            droneTarget.position = droneTarget.position - droneTarget.forward * distance + droneTarget.up * offsetY;
            droneTarget.rotation = Quaternion.Euler(rotX, rotY, 0);
            // The player's listener starts active; Update later switches listeners as the target
            // changes.
            PlayerController.instance.listener.enabled = true;
            myTransform.position = playerTarget.position;

            StartCoroutine(CreateCameraViews());
        }
    }

    /// <summary>
    /// After 0.1 s, builds CenterView as a camera child placed distance ahead of playerTarget along
    /// the camera's forward, and forwardCamera with a final pose relative to the camera of (0,
    /// 4.075, 12.054), pitched -58 degrees.
    /// </summary>
    IEnumerator CreateCameraViews()
    {
        yield return new WaitForSeconds(0.1f);

        centerCameraView = new GameObject("CenterView").transform;
        centerCameraView.position = playerTarget.position + distance * myTransform.forward;
        centerCameraView.rotation = Quaternion.identity;
        centerCameraView.SetParent(myTransform);

        forwardCamera = new GameObject("forwardCamera").transform;
        forwardCamera.SetParent(centerCameraView);
        forwardCamera.localRotation = Quaternion.identity;
        forwardCamera.localPosition = Vector3.zero;

        forwardCamera.SetParent(myTransform);
        forwardCamera.localRotation = Quaternion.Euler(-58, 0, 0);
        forwardCamera.localPosition = new Vector3(0, 4.075f, 12.054f);
    }

    /// <summary>
    /// In any mode other than Game and TestBase, puts the helper at height distance over the saved
    /// "PosControlConsole" point, or over ControlConsole.instance when nothing is saved, then
    /// shifts it 6 back and 4 right. Example: saved (10,0,20), distance 10 gives (14,10,14).
    /// </summary>
    public void SetTargetConsole()
    {
        if (ControlGame._typeGame != ControlGame.TypeGame.Game && ControlGame._typeGame != ControlGame.TypeGame.TestBase)
        {
            playerTarget = new GameObject("PlayerTargetCamera").transform;
            // A saved position of exactly zero is treated as no saved position.
            if (PlayerSave.GetPosition("PosControlConsole") != Vector3.zero)
            {
                playerTarget.position = new Vector3(PlayerSave.GetPosition("PosControlConsole").x, distance, PlayerSave.GetPosition("PosControlConsole").z);
            }
            else
            {
                Transform consoleTransform = null;
                if (ControlConsole.instance != null)
                {
                    consoleTransform = ControlConsole.instance.transform;
                }
                playerTarget.position = new Vector3(consoleTransform.position.x, distance, consoleTransform.position.z);
            }
            // The new helper still has identity rotation here, so back and right are -Z and +X;
            // yaw is applied afterwards.
            playerTarget.position = playerTarget.position - playerTarget.forward * 6 + playerTarget.right * 4f;
            playerTarget.rotation = Quaternion.Euler(0, rotY, 0);
            myTransform.position = playerTarget.position;
        }
        // WatchBase also satisfies the first condition, so both blocks run and this one replaces
        // playerTarget with a new object over the base's child "0".
        if (ControlGame._typeGame == ControlGame.TypeGame.WatchBase)
        {
            playerTarget = new GameObject("PlayerTargetCamera").transform;
            Transform startPoint = FindObjectOfType<BaseObject>().transform.Find("0");
            playerTarget.position = new Vector3(startPoint.position.x, distance, startPoint.position.z);
            playerTarget.position = playerTarget.position - playerTarget.forward * 6 + playerTarget.right * 4f;
            playerTarget.rotation = Quaternion.Euler(0, rotY, 0);
            myTransform.position = playerTarget.position;
        }
    }

    [HideInInspector]
    public Transform centerCameraView;
    [HideInInspector]
    public Transform forwardCamera;

    /// <summary>
    /// The menu branch orbits playerTarget around a pivot ahead of it; the game branch follows the
    /// player or drone helper and applies drag or scroll yaw around the followed object.
    /// </summary>
    private void Update()
    {

        if (ControlGame._typeGame == ControlGame.TypeGame.Menu || ControlGame._typeGame == ControlGame.TypeGame.ChangeBase
            || ControlGame._typeGame == ControlGame.TypeGame.WatchBase)
        {
            if (playerTarget != null)
            {
                playerTarget.rotation = Quaternion.Euler(rotX, playerTarget.eulerAngles.y, playerTarget.eulerAngles.z);
                // Orbit pivot, distance ahead of the helper; SetObjCollider also places its
                // trigger here.
                posRotaCamera = playerTarget.position + playerTarget.forward * distance;

                // Rotation input applies only while the static move is true and editorBaseRotation
                // is false; otherwise the camera keeps its last rotation.
                if (move && !editorBaseRotation)
                {
                    if (!Application.isEditor)
                    {
                        playerTarget.RotateAround(posRotaCamera, Vector3.up, TouchPanel.DeltaRotation() * speedRotArround * Time.deltaTime);
                    }
                    else
                    {
                        if (mouseRotation)
                        {
                            // Example: scroll 1, speedRotArround 50, 60 fps gives 1*2*50/60 ≈ 1.67
                            // degrees per frame.
                            playerTarget.RotateAround(posRotaCamera, Vector3.up, Input.mouseScrollDelta.y * 2 * speedRotArround * Time.deltaTime);
                        }
                        else
                            playerTarget.RotateAround(posRotaCamera, Vector3.up, TouchPanel.DeltaRotation() * speedRotArround * Time.deltaTime);
                    }
                    myTransform.rotation = playerTarget.rotation;
                }

                // Snapping while turning keeps the camera on the orbit; lerping there would trail
                // behind the helper.
                if (myTransform.rotation != lastRotation)
                {
                    myTransform.position = playerTarget.position;
                }
                else
                {
                    // With speedFinger 10 at 60 fps, about a sixth of the remaining gap closes
                    // each frame.
                    myTransform.position = Vector3.Lerp(myTransform.position, playerTarget.position, Time.deltaTime * speedFinger);
                }
                lastRotation = myTransform.rotation;
            }
        }
        if (ControlGame._typeGame == ControlGame.TypeGame.Game || ControlGame._typeGame == ControlGame.TypeGame.TestBase)
        {
            if (target != null)
            {
                // Only the listener of the current target stays enabled, so audio is heard from
                // the followed object.
                if (DroneController.instance != null && DroneController.instance.myTransform == target)
                {
                    myTransform.position = Vector3.Lerp(myTransform.position, droneTarget.position, Time.deltaTime * (speedChange * 10f));
                    timeDrone += Time.deltaTime;
                    PlayerController.instance.listener.enabled = false;
                    DroneController.instance.listener.enabled = true;
                }
                if (PlayerController.instance.myTransform == target)
                {
                    myTransform.position = Vector3.Lerp(myTransform.position, playerTarget.position, Time.deltaTime * (speedChange * 10f));
                    // Keeps the finger helper on the current view, so finger panning starts from
                    // where the camera is.
                    fingerTarget.position = playerTarget.position;
                    timeHumam += Time.deltaTime;
                    PlayerController.instance.listener.enabled = true;
                    if (DroneController.instance != null)
                        DroneController.instance.listener.enabled = false;
                }
                allTime += Time.deltaTime;
            }
            if (PlayerController.instance != null && target == PlayerController.instance.myTransform
                && !setMoveCamera)
            {
                // Recomputed from the player's ground point and the helper's current forward, so
                // yaw from earlier rotations carries over.
                playerTarget.position = new Vector3(PlayerController.instance.myTransform.position.x, 0, PlayerController.instance.myTransform.position.z);
                playerTarget.position = playerTarget.position - playerTarget.forward * distance + playerTarget.up * offsetY;
                playerTarget.rotation = Quaternion.Euler(rotX, playerTarget.eulerAngles.y, playerTarget.eulerAngles.z);

                // The drone helper is kept behind the drone even while the player is followed, so
                // a target switch lands on an up-to-date pose.
                if (DroneController.instance != null && droneTarget != null)
                {
                    droneTarget.position = new Vector3(DroneController.instance.myTransform.position.x, 0, DroneController.instance.myTransform.position.z);
                    droneTarget.position = droneTarget.position - droneTarget.forward * distance + droneTarget.up * offsetY;
                }

                if (move)
                {
                    if (!fingerMove)
                    {
                        if (!Application.isEditor)
                        {

                            // Horizontal drag times the saved "SensivityGameCamera" times
                            // deltaTime gives degrees; e.g. drag 20, sensitivity 30, 60 fps gives
                            // 10 degrees. Both helpers pivot on the player so their yaw stays
                            // equal.
                            playerTarget.RotateAround(PlayerController.instance.myTransform.position, Vector3.up, TouchPanel.DeltaMove().x * PlayerSave.GetFloat("SensivityGameCamera") * Time.deltaTime);
                            droneTarget.RotateAround(PlayerController.instance.myTransform.position, Vector3.up, TouchPanel.DeltaMove().x * PlayerSave.GetFloat("SensivityGameCamera") * Time.deltaTime);
                            // Last horizontal drag, kept in a serialized field for inspection.
                            deltaPos = TouchPanel.DeltaMove().x;
                        }
                        else
                        {
                            if (mouseRotation)
                            {
                                playerTarget.RotateAround(PlayerController.instance.myTransform.position, Vector3.up, Input.mouseScrollDelta.y * 2 * speedRotArround * Time.deltaTime);
                                droneTarget.RotateAround(PlayerController.instance.myTransform.position, Vector3.up, Input.mouseScrollDelta.y * 2 * speedRotArround * Time.deltaTime);
                            }
                            else
                            {
                                playerTarget.RotateAround(PlayerController.instance.myTransform.position, Vector3.up, TouchPanel.DeltaMove().x * PlayerSave.GetFloat("SensivityGameCamera") * Time.deltaTime);

                                droneTarget.RotateAround(PlayerController.instance.myTransform.position, Vector3.up, TouchPanel.DeltaMove().x * PlayerSave.GetFloat("SensivityGameCamera") * Time.deltaTime);

                                deltaPos = TouchPanel.DeltaMove().x;
                            }
                        }
                    }

                    myTransform.rotation = playerTarget.rotation;

                    if (myTransform.rotation != lastRotation)
                    {
                        myTransform.position = playerTarget.position;

                    }
                    else
                    {
                        myTransform.position = Vector3.Lerp(myTransform.position, playerTarget.position, Time.deltaTime * speedFinger);
                    }
                    lastRotation = myTransform.rotation;
                }
            }
            // Mirrors the player block with the drone as pivot; the camera takes droneTarget's
            // pose instead.
            if (DroneController.instance != null && droneTarget != null && target == DroneController.instance.myTransform)
            {
                droneTarget.position = new Vector3(DroneController.instance.myTransform.position.x, 0, DroneController.instance.myTransform.position.z);
                droneTarget.position = droneTarget.position - droneTarget.forward * distance + droneTarget.up * offsetY;
                droneTarget.rotation = Quaternion.Euler(rotX, droneTarget.eulerAngles.y, droneTarget.eulerAngles.z);
                if (move)
                {

                    if (!fingerMove)
                    {
                        if (!Application.isEditor)
                        {
                            playerTarget.RotateAround(DroneController.instance.myTransform.position, Vector3.up, TouchPanel.DeltaMove().x * PlayerSave.GetFloat("SensivityGameCamera") * Time.deltaTime);

                            droneTarget.RotateAround(DroneController.instance.myTransform.position, Vector3.up, TouchPanel.DeltaMove().x * PlayerSave.GetFloat("SensivityGameCamera") * Time.deltaTime);

                            deltaPos = TouchPanel.DeltaMove().x;
                        }
                        else
                        {
                            if (mouseRotation)
                            {
                                droneTarget.RotateAround(DroneController.instance.myTransform.position, Vector3.up, Input.mouseScrollDelta.y * 2 * speedRotArround * Time.deltaTime);
                                playerTarget.RotateAround(DroneController.instance.myTransform.position, Vector3.up, Input.mouseScrollDelta.y * 2 * speedRotArround * Time.deltaTime);
                            }
                            else
                            {
                                playerTarget.RotateAround(DroneController.instance.myTransform.position, Vector3.up, TouchPanel.DeltaMove().x * PlayerSave.GetFloat("SensivityGameCamera") * Time.deltaTime);

                                droneTarget.RotateAround(DroneController.instance.myTransform.position, Vector3.up, TouchPanel.DeltaMove().x * PlayerSave.GetFloat("SensivityGameCamera") * Time.deltaTime);
                            }
                        }
                    }

                    myTransform.rotation = droneTarget.rotation;

                    if (myTransform.rotation != lastRotation)
                    {
                        myTransform.position = droneTarget.position;
                    }
                    else
                    {
                        myTransform.position = Vector3.Lerp(myTransform.position, droneTarget.position, Time.deltaTime * speedFinger);
                    }
                    lastRotation = transform.rotation;
                }
            }
            // Toggles time between normal and 0.3; any other scale goes back to 1.
            if (Input.GetKeyDown("q"))
            {
                Time.timeScale = Time.timeScale == 1 ? 0.3f : 1;
            }
        }
    }

    /// <summary>
    /// Static gate shared by all instances: Move returns early and Update skips rotation input
    /// while it is false.
    /// </summary>
    public static bool move = true;

    /// <summary>
    /// Pans the helper in the menu modes only. Translate works in the helper's local space, so
    /// panning follows the current yaw; height is reset to distance after clamping.
    /// </summary>
    public void Move(Vector2 posDelta)
    {
        if (ControlGame._typeGame == ControlGame.TypeGame.Game || !move || ControlGame._typeGame == ControlGame.TypeGame.TestBase)
        {
            return;
        }

        // Cleared before the touch-count check, so even a multi-touch gesture cancels a pending
        // tap.
        openPanel = false;

        if (Input.touchCount > 1)
        {
            return;
        }

        // The helper moves opposite to the drag delta.
        playerTarget.Translate(Vector3.right * -posDelta.x * speed);

        playerTarget.Translate(Vector3.forward * -posDelta.y * speed);

        // Example: border (-20, 20, 30, -30) keeps X in [-20, 20] and Z in [-30, 30].
        playerTarget.position = new Vector3(Mathf.Clamp(playerTarget.position.x, border.x, border.y), distance,
            Mathf.Clamp(playerTarget.position.z, border.w, border.z));

        if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase)
        {
            // In ChangeBase, MaxRoomUI is notified after every pan.
            MaxRoomUI.instance.Move();
        }
    }

    /// <summary>
    /// Places the helper behind position by distance along its current forward; the final line
    /// forces height to distance, so offsetY has no lasting effect. With the helper facing +Z,
    /// (3,0,3) and distance 10 give (3,10,-7).
    /// </summary>
    public void SetMoveCamera(Vector3 position)
    {
        playerTarget.position = new Vector3(position.x, 0, position.z);
        playerTarget.position = playerTarget.position - playerTarget.forward * distance + playerTarget.up * offsetY;
        playerTarget.position = new Vector3(playerTarget.position.x, distance, playerTarget.position.z);
    }

    [SerializeField]
    private float deltaPos;

    bool clickMenu;

    /// <summary>
    /// Pans fingerTarget at height distance inside the box set by StartMove; until StartMove runs,
    /// all four bounds are 0, which pins it at x 0, z 0.
    /// </summary>
    public void MoveLevel(Vector2 posDelta)
    {
        if (finger)
        {
            if (fingerMove)
            {
                fingerTarget.Translate(Vector3.right * -posDelta.x * speed);

                fingerTarget.Translate(Vector3.forward * -posDelta.y * speed);

                fingerTarget.position = new Vector3(Mathf.Clamp(fingerTarget.position.x, maxXm, maxX), distance,
                    Mathf.Clamp(fingerTarget.position.z, maxZm, maxZ));
            }
        }
        if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase)
        {
            // In ChangeBase, a delta shorter than 1 cancels a pending tap.
            if (posDelta.magnitude < 1)
            {
                openPanel = false;
            }
        }
    }

    /// <summary>
    /// Bounds of the finger-pan box, centred on the player when StartMove runs.
    /// </summary>
    float maxX;
    float maxXm;
    float maxZ;
    float maxZm;

    public void StartMove()
    {
        // Only when finger is set; the box is fixed to the player's position at the moment of the
        // call.
        if (finger)
        {
            Debug.Log("Tutorial: " + this);

            Vector3 pos = PlayerController.instance.myTransform.position;
            pos.y = 10;
            // The half-width is radiusGrenade + 1: with the
            // player at (0, y, 0) and radius 4, x and z stay within -5 to 5.
            float halfWidth = PlayerController.instance.radiusGrenade + 1;
            maxX = pos.x + halfWidth;
            maxXm = pos.x - halfWidth;
            maxZ = pos.z + halfWidth;
            maxZm = pos.z - halfWidth;
        }
    }

    Vector3 posRotaCamera;

    /// <summary>
    /// Created once by SetObjCollider; null until then.
    /// </summary>
    public GameObject objCollider;

    /// <summary>
    /// In ChangeBase or Menu while button is true, casts 2000 units from the camera toward the
    /// cursor's world point 2000 deep. A hit tagged "ButtonObj" records its name and arms the tap,
    /// any other hit clears the name, and a miss leaves both unchanged.
    /// </summary>
    public void DownClick()
    {
        if ((ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && button) ||
            (ControlGame._typeGame == ControlGame.TypeGame.Menu && button))
        {
            RaycastHit hit;

            if (Physics.Raycast(myTransform.position, cam.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, 2000)) - myTransform.position,
                out hit, 2000, layerButton))
            {
                if (hit.collider.gameObject.CompareTag("ButtonObj"))
                {
                    nameDownClick = hit.collider.gameObject.name;
                    openPanel = true;
                }
                else
                {
                    nameDownClick = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// A tap completes only if the release ray hits an object with the same name as the press. In
    /// ChangeBase each listed name calls SelectObject with the collider's parent; in Menu it opens
    /// that object's menu.
    /// </summary>
    public void UpClick()
    {
        // openPanel is set only by a tagged hit2 in DownClick and cleared by any pan, so only clean
        // taps reach the actions below.
        if (!openPanel) return;

        // The release ray comes from Camera.main, not from the cached cam.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.farClipPlane)), out RaycastHit hit2, 2000.0f, layerButton))
        {
            if (hit2.collider.gameObject.name == "ButtonConsole" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    // The collider is a child button, so its parent is the placed object handed to
                    // SelectObject.
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu && openPanel)
                {
                    MainMenu.instance.OpenControlConsole();
                }
            }
            if (hit2.collider.gameObject.name == "BaseDronesButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu && openPanel)
                {
                    BaseDronesMenu.instance.Open();
                }
            }
            if (hit2.collider.gameObject.name == "LaboratoryButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu && openPanel)
                {
                    LaboratoryMenu.Open();
                }
            }
            if (hit2.collider.gameObject.name == "CameraConBut" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
            }
            if (hit2.collider.gameObject.name == "TurretButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                // This Menu branch has no openPanel test, but the early return already guarantees
                // it is true.
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu)
                {
                    MoreUIControl.instance.Open(hit2.collider.gameObject.transform.parent.GetComponent<ObjBase>());
                }
            }
            if (hit2.collider.gameObject.name == "ServerButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu && openPanel)
                {
                    ServerGameMenu.instance.Open(hit2.collider.gameObject.transform.parent.GetComponent<ObjBase>());
                }
            }
            if (hit2.collider.gameObject.name == "GeneratorButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu)
                {
                    MoreUIControl.instance.Open(hit2.collider.gameObject.transform.parent.GetComponent<ObjBase>());
                }
            }
            if (hit2.collider.gameObject.name == "TeleportButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
            }
            if (hit2.collider.gameObject.name == "CameraButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu)
                {
                    MoreUIControl.instance.Open(hit2.collider.gameObject.transform.parent.GetComponent<ObjBase>());
                }
            }
            if (hit2.collider.gameObject.name == "EnemyButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    // Set before SelectObject, so the flag is already in place during selection.
                    PositionObject.instance.enemyPatrolStart = true;
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu)
                {
                    MoreUIControl.instance.Open(hit2.collider.gameObject.transform.parent.GetComponent<ObjBase>());
                }
            }
            if (hit2.collider.gameObject.name == "BarExButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                // Every "BarExButton" opens MoreUIControl except one whose parent is named
                // "Barrel_Explosion".
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu && hit2.collider.transform.parent.name != "Barrel_Explosion")
                {
                    MoreUIControl.instance.Open(hit2.collider.gameObject.transform.parent.GetComponent<ObjBase>());
                }
            }
            if (hit2.collider.gameObject.name == "BarButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
            }
            if (hit2.collider.gameObject.name == "LaserButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu)
                {
                    MoreUIControl.instance.Open(hit2.collider.gameObject.transform.parent.GetComponent<ObjBase>());
                }
            }
            if (hit2.collider.gameObject.name == "PillarButton" && nameDownClick == hit2.collider.gameObject.name)
            {
                if (ControlGame._typeGame == ControlGame.TypeGame.ChangeBase && openPanel)
                {
                    PositionObject.instance.SelectObject(hit2.collider.transform.parent.transform, hit2.collider.gameObject.GetComponent<
                        ObjectImgPosition>(), true);
                }
                if (ControlGame._typeGame == ControlGame.TypeGame.Menu)
                {
                    MoreUIControl.instance.Open(hit2.collider.gameObject.transform.parent.GetComponent<ObjBase>());
                }
            }
        }
        // Cleared after every release, so a later release without a fresh press does nothing.
        openPanel = false;
    }

    /// <summary>
    /// Creates the trigger once as a camera child at the current orbit pivot, on the "Ignore
    /// Raycast" layer, and registers it with MaxRoomUI; as a child it then moves with the camera.
    /// </summary>
    public void SetObjCollider()
    {
        if (objCollider == null)
        {
            objCollider = new GameObject("ObjCameraCollider");
            objCollider.transform.position = posRotaCamera;
            objCollider.transform.SetParent(transform);
            SphereCollider trigger = objCollider.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            objCollider.layer = LayerMask.NameToLayer("Ignore Raycast");
            MaxRoomUI.instance.SetListObjectCamera(objCollider);
        }
    }

    /// <summary>
    /// Returns null until SetObjCollider has run.
    /// </summary>
    public GameObject ColliderCamera()
    {
        return objCollider;
    }

    /// <summary>
    /// While true, the menu-mode branch of Update ignores rotation input.
    /// </summary>
    public static bool editorBaseRotation;
}
