/*
 * Drives one enemy's senses and reactions. Vision checks the nearest entry of a trigger-fed target
 * list against a view cone and an obstacle linecast, and seen bodies of disabled enemies raise a
 * level alarm. Sounds and nearby noise set a look point, and the enemy turns back to its old
 * heading afterwards. After losing sight, the enemy walks to the last seen position, glances
 * around three times over six seconds, then resumes a configured behaviour. _Update and
 * _LateUpdate run from TiminigUpdate events while Update runs timers, and they share flags in
 * which Vector3.zero means an unset point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Needs NavMeshAgent, EnemyController and EnemyAnimator on the same object, because Awake fetches
/// them with GetComponent and later code dereferences them without checks.
/// </summary>
public class AI : MonoBehaviour
{
    public bool debug = false;

    [HideInInspector] public Transform myTransform;

    /// <summary>
    /// Arrival radius. A random patrol picks a new point inside it, and commanded moves only stop
    /// inside half of it (0.6 units).
    /// </summary>
    private float distanceTarget = 1.2f;
    /// <summary>
    /// With typeAction 3, GetAlarm only sends the enemy toward the alarm target when it is closer
    /// than this.
    /// </summary>
    private float distanceHelp = 30f;
    /// <summary>
    /// Awake overwrites this initial value with 10.
    /// </summary>
    [HideInInspector]public float distanceSee = 6f;

    /// <summary>
    /// Straight-line distance to targetPosition, refreshed at the start of each _Update and also
    /// read by Fire.
    /// </summary>
    float dstTarget;

    /// <summary>
    /// typeAction chooses how GetAlarm reacts and how an alarmed enemy finishes a commanded move;
    /// the headers list the meaning of each value.
    /// </summary>
    [Header("0 - random patrol")]
    [Header("1 - stay point or path")]
    [Header("2 - near server for guarding")]
    [Header("3 - near target for help")]
    [Space(10)]
    public int typeAction = 0;
    /// <summary>
    /// Used when typeAction is 3: GetAlarm runs this behaviour right after the help move and copies
    /// it into typeAction.
    /// </summary>
    public int typeActionAfterHelp = 0;
    /// <summary>
    /// Behaviour resumed after the six-second search in Update, and the arrival handling used in
    /// _Update while no alarm is raised (values 0 to 2).
    /// </summary>
    public int typeActionAfterSeeTarget = 0;
    /// <summary>
    /// True while a commanded move is under way; the arrival block in _Update only acts while it is
    /// set and clears it when the move is done.
    /// </summary>
    public bool action;

    /// <summary>
    /// Offset from the closest server to the chosen guard point, scaled by three in
    /// GoToClossetServer.
    /// </summary>
    Vector3 clossetServerRotation;
    Vector3 clossetServer;

    /// <summary>
    /// Set by FindSound; while true, the patrol logic in _Update is suspended and arrival ends in
    /// facing rotPatrol.
    /// </summary>
    bool soundFind;
    /// <summary>
    /// Set when the enemy chases or shoots; while true, _Update clears the look points, and
    /// _LateUpdate resets it once the target is out of sight.
    /// </summary>
    bool fire;

    /// <summary>
    /// Drives the look-around search in Update. _LateUpdate sets it on reaching the last seen
    /// position.
    /// </summary>
    float timerFindRotate;
    bool findRotate;

    /// <summary>
    /// One flag per random glance (at 1.5, 3 and 4.5 s) so each glance is issued once per search.
    /// </summary>
    bool[] rotateRandom = new bool[3];

    /// <summary>
    /// Post the enemy left from (0.1 above its position) and a point 2 units ahead of it, saved by
    /// SetPositionPatrol; zero means none saved.
    /// </summary>
    Vector3 posPatrol;
    Vector3 rotPatrol;

    EnemyController controller;
    EnemyAnimator animator;

    [HideInInspector] public NavMeshAgent agent;

    [SerializeField] SphereCollider sphereAI;
    /// <summary>
    /// Layers that block sight in every linecast of this class.
    /// </summary>
    [SerializeField] LayerMask obstacleMask;

    /// <summary>
    /// Filled and emptied by _OnEnter/_OnExit; GetClosest also drops destroyed entries from these
    /// lists in place.
    /// </summary>
    [SerializeField] List<Transform> targets = new List<Transform>();
    [SerializeField] List<Transform> deadEnemy = new List<Transform>();

    /// <summary>
    /// Last destination given through SetDestination or the last position where the target was
    /// seen.
    /// </summary>
    [HideInInspector] public Vector3 targetPosition;
    [HideInInspector]public Vector3 randomPos;
    /// <summary>
    /// Point the enemy turns to look at, raised 0.1 above the source; zero means nothing to look
    /// at.
    /// </summary>
    [HideInInspector]public Vector3 lastPoint;

    /// <summary>
    /// Point 2 units in front of where the enemy stood when disturbed; once lastPoint is cleared it
    /// becomes the next look point so the enemy turns back.
    /// </summary>
    [HideInInspector] public Vector3 startRotation;
    /// <summary>
    /// Seconds waited after the look point was cleared before turning back; the threshold is 3.
    /// </summary>
    float waitReturnStartPoint;

    [HideInInspector] public Transform target;

    [HideInInspector] public bool alarm;
    /// <summary>
    /// Whether the target is visible this frame; sawTarget stays true after sight is lost until the
    /// enemy reaches the last seen position.
    /// </summary>
    [HideInInspector] public bool seeTarget;

    [HideInInspector] public bool sawTarget;
    /// <summary>
    /// True while this enemy sees the target and broadcasts its position; GetCoordinates ignores
    /// incoming positions then.
    /// </summary>
    bool broadcastCoorinates;

    /// <summary>
    /// Timer for the 2-second pause after a sound before returning to the post via StayPath.
    /// </summary>
    float waitSoundSee;
    bool waitSound;
    /// <summary>
    /// Makes the walk toward a hidden sound source start only once instead of every frame.
    /// </summary>
    bool soundPath;

    /// <summary>
    /// Alarm meter: rises to 1.5 while the target is seen, drains while not, and raises the alarm
    /// when full.
    /// </summary>
    [HideInInspector]public float timerAlarm;

    /// <summary>
    /// _Update and _LateUpdate are attached to TiminigUpdate events rather than Unity messages, so
    /// they stop only when OnDisable unsubscribes them.
    /// </summary>
    void OnEnable()
    {
        TiminigUpdate.myUpdate += _Update;
        TiminigUpdate.myLateUpdate += _LateUpdate;
    }
    void OnDisable()
    {
        TiminigUpdate.myUpdate -= _Update;
        TiminigUpdate.myLateUpdate -= _LateUpdate;
    }

    public void Awake()
    {
        myTransform = GetComponent<Transform>();

        agent = GetComponent<NavMeshAgent>();
        agent.updateRotation = true;
        controller = GetComponent<EnemyController>();
        animator = GetComponent<EnemyAnimator>();

        distanceSee = 10f;
    }
    /// <summary>
    /// Takes at least three values, in order: typeAction, typeActionAfterHelp,
    /// typeActionAfterSeeTarget. Fewer throws IndexOutOfRangeException.
    /// </summary>
    public void SetCommand(params int[] type)
    {
        typeAction = type[0];
        typeActionAfterHelp = type[1];
        typeActionAfterSeeTarget = type[2];
    }
    /// <summary>
    /// Waits for the end of the first frame, then sizes the vision trigger to the controller's view
    /// length. After another second it enables the agent and starts patrolling, so Stop and
    /// SetDestination must cope with a disabled agent until then.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        sphereAI.radius = controller.lenghtView;

        // High acceleration lets the agent reach its speed almost at once.
        agent.acceleration = 100;
        agent.updateRotation = true;

        yield return new WaitForSeconds(1);
        agent.enabled = true;
        controller.SetPatrol();
        
    }

    /// <summary>
    /// Main per-tick pass: patrol upkeep, vision, dead bodies, look-point turning, and finishing
    /// commanded moves, in that order.
    /// </summary>
    void _Update()
    {
        animator._Update();

        dstTarget = Vector3.Distance(myTransform.position, targetPosition);

        // Patrol upkeep only while neither seeing nor chasing a target: typePatrol 1 picks a new
        // random point on arrival, and typePatrol 2 defers to the controller every tick.
        if (!seeTarget && !sawTarget)
        {


            if (dstTarget < distanceTarget && controller.typePatrol == 1 && !soundFind)
            {
                RandomPosition();
            }
            if (controller.typePatrol == 2 && !soundFind)
            {
                controller.ChangePath();
            }
        }

        // Everything below runs only in the Game and TestBase game types.
        if (ControlGame._typeGame == ControlGame.TypeGame.Game || ControlGame._typeGame == ControlGame.TypeGame.TestBase)
        {
            if (alarm)
            {
                // This local shadows the field. It uses the summed path distance, except while the
                // target is seen, when the straight distance is used; a seen target more than 10
                // units away that still sits at targetPosition gets its destination reissued.
                float dstTarget = DistancePath();

                if (seeTarget)
                {
                    dstTarget = this.dstTarget;
                    if (this.dstTarget > 10 && target.position == targetPosition)
                        SetDestination(targetPosition);
                }

                animator.DistanceToTarget(dstTarget);
            }

            // The vision check only runs while something is inside the trigger and the enemy is
            // not mid-smash.
            if (targets.Count != 0)
            {
                if (animator.StateAnimation() != EnemyAnimator.State.Smash)
                {
                    // If every listed target is inactive, GetClosest returns null and reading its
                    // position throws; the catch then counts the target as not seen.
                    try
                    {
                        // First cone: the angle between head forward and the direction to the
                        // target must be under half of viewAngle, e.g. a 90 view angle accepts up
                        // to 45 degrees.
                        if (Vector3.Angle(controller.head.forward, Direction(GetClosest(targets).position)) < controller.viewAngle / 2)
                        {
                            RaycastHit hit;

                            // The player is sighted one unit up along its up axis; other targets
                            // at their pivot.
                            Vector3 heght = GetClosest(targets) == PlayerController.instance.myTransform ?
                                GetClosest(targets).position + GetClosest(targets).up * 1 : GetClosest(targets).position;

                            bool hits = Physics.Linecast(controller.head.position, heght, out hit, obstacleMask);

                            if (!hits)
                            {
                                // A visible player counts unless invisible; an invisible player
                                // still counts when a drone exists and the drone is not invisible.
                                // For other targets, only the drone counts, and only while
                                // visible.
                                if (GetClosest(targets) == PlayerController.instance.myTransform)
                                {
                                    if (!PlayerController.instance._invisible)
                                    {
                                        SeeTarget(GetClosest(targets));
                                        seeTarget = true;
                                    }
                                    else if (DroneController.instance != null)
                                    {
                                        if (!DroneController.instance.invisible)
                                        {
                                            SeeTarget(GetClosest(targets));
                                            seeTarget = true;
                                        }
                                        else
                                            seeTarget = false;
                                    }
                                    else
                                        seeTarget = false;
                                }
                                else
                                {
                                    if (DroneController.instance != null)
                                    {
                                        if (GetClosest(targets) == DroneController.instance.myTransform)
                                        {
                                            if (!DroneController.instance.invisible)
                                            {
                                                SeeTarget(GetClosest(targets));
                                                seeTarget = true;
                                            }
                                            else
                                                seeTarget = false;
                                        }
                                    }
                                    else
                                        seeTarget = false;
                                }
                            }
                            else
                                seeTarget = false;
                        }
                        else
                        {
                            // Second cone with forward tilted down by 1.5 units of up, catching
                            // targets low in front that the first cone misses.
                            if (Vector3.Angle(controller.head.forward - myTransform.up * 1.5f, Direction(GetClosest(targets).position)) < controller.viewAngle / 2)
                            {
                                RaycastHit hit;

                                Vector3 heght = GetClosest(targets) == PlayerController.instance.myTransform ?
                                    GetClosest(targets).position + GetClosest(targets).up * 1 : GetClosest(targets).position;

                                bool hits = Physics.Linecast(controller.head.position, heght, out hit, obstacleMask);
                                if (!hits)
                                {
                                    if (GetClosest(targets) == PlayerController.instance.myTransform)
                                    {
                                        if (!PlayerController.instance._invisible)
                                        {
                                            SeeTarget(GetClosest(targets));
                                            seeTarget = true;
                                        }
                                        else
                                            seeTarget = false;
                                    }
                                    if (DroneController.instance != null)
                                    {
                                        if (GetClosest(targets) == DroneController.instance.myTransform)
                                        {
                                            if (!DroneController.instance.invisible)
                                            {
                                                SeeTarget(GetClosest(targets));
                                                seeTarget = true;
                                            }
                                            else
                                                seeTarget = false;
                                        }
                                    }
                                }
                                else
                                    seeTarget = false;
                            }
                            else
                                seeTarget = false;
                        }
                    }
                    catch
                    {
                        seeTarget = false;
                        Debug.Log("Null list view targets");
                    }

                    // Close-range hearing: a target within 3 units of the head makes the enemy
                    // turn toward it, unless smashing or firing.
                    if (animator.StateAnimation() != EnemyAnimator.State.Smash &&
                        animator.StateAnimation() != EnemyAnimator.State.Fire &&
                        GetClosest(targets) != null &&
                        Vector3.Distance(controller.head.position, GetClosest(targets).position) <= 3)
                    {
                        if (GetClosest(targets) == PlayerController.instance.myTransform)
                        {
                            // Calm enemies turn only to a visible, running player at joystick
                            // speed above 0.5; alarmed ones turn at speed above 0.3 whether
                            // running or not.
                            if (!alarm)
                            {
                                if (!PlayerController.instance._invisible && PlayerController.instance.runing)
                                {
                                    if (Joystik.Speed(false, 1) > 0.5f)
                                        TurnToTarget(GetClosest(targets));
                                }
                            }
                            else
                            {
                                if (!PlayerController.instance._invisible && Joystik.Speed(false, 1) > 0.3f)
                                    TurnToTarget(GetClosest(targets));
                            }
                        }
                        if (DroneController.instance != null)
                        {
                            if (GetClosest(targets) == DroneController.instance.myTransform)
                            {
                                if (!DroneController.instance.invisible)
                                {
                                    if (Joystik.Speed(false, 1) > 0.5f)
                                        TurnToTarget(GetClosest(targets));
                                }
                            }
                        }
                    }
                }

                // While engaging, both look points are cleared so no turn-back is scheduled
                // mid-fight.
                if (fire)
                {
                    startRotation = Vector3.zero;
                    lastPoint = Vector3.zero;
                }
            }
            else
            {
                seeTarget = false;
            }

            // A dead body in either cone, with a clear line, triggers FindDeadBody, but only while
            // calm and not seeing a target.
            if (deadEnemy.Count != 0)
            {
                try
                {
                    if (Vector3.Angle(controller.head.forward, Direction(GetClosest(deadEnemy).position)) < controller.viewAngle / 2)
                    {
                        RaycastHit hit;
                        bool hits = Physics.Linecast(controller.head.position, GetClosest(deadEnemy).position, out hit, obstacleMask);

                        if (!hits && !seeTarget && !alarm)
                            FindDeadBody(GetClosest(deadEnemy));
                    }
                    else
                    {
                        if (Vector3.Angle(controller.head.forward - myTransform.up * 1.5f, Direction(GetClosest(deadEnemy).position)) < controller.viewAngle / 2)
                        {
                            RaycastHit hit;
                            bool hits = Physics.Linecast(controller.head.position, GetClosest(deadEnemy).position, out hit, obstacleMask);

                            if (!hits && !seeTarget && !alarm)
                                FindDeadBody(GetClosest(deadEnemy));
                        }
                    }
                }
                catch
                {
                    Debug.Log("Null list a dead enemy");
                }
            }

            // Look-point handling runs when the line from just above the feet to lastPoint is
            // clear and no target is seen; otherwise a sound search walks to the point once.
            RaycastHit hits1;
            if (!Physics.Linecast(myTransform.position + myTransform.up * 0.1f, lastPoint, out hits1, obstacleMask) && !seeTarget)
            {
                if (lastPoint != Vector3.zero)
                {
                    // Stops once; during a sound search with a saved post, it also starts the
                    // 2-second wait handled in Update.
                    if (!waitSound)
                    {
                        Stop(false);
                        if (soundFind && posPatrol != Vector3.zero)
                            waitSound = true;
                    }

                    findRotate = false;
                    // Feeds the animator the signed yaw angle toward the look point, which cancels
                    // any running search.
                    animator.Angle(AngleEuler(myTransform.forward, Direction(lastPoint)));

                    // Beyond 2 units the straight cone decides whether the point is in view, and
                    // nearer the downward-tilted one; once in view, the look point is cleared.
                    if (Vector3.Distance(myTransform.position, lastPoint) > 2)
                    {
                        if (Vector3.Angle(controller.head.forward, Direction(lastPoint)) < controller.viewAngle / 2)
                        {
                            lastPoint = Vector3.zero;
                        }

                    }
                    else
                    {
                        if (Vector3.Angle(controller.head.forward - myTransform.up * 1.5f, Direction(lastPoint)) < controller.viewAngle / 2)
                        {
                            lastPoint = Vector3.zero;
                        }
                    }
                }


                // After the look point is cleared, waits 3 seconds, then makes the saved start
                // point the next look point so the enemy turns back; path patrols restart.
                if (lastPoint == Vector3.zero && startRotation != Vector3.zero)
                {
                    waitReturnStartPoint += Time.deltaTime;
                    if (waitReturnStartPoint > 3)
                    {
                        lastPoint = startRotation + Vector3.up * 0.1f;
                        startRotation = Vector3.zero;
                        soundFind = false;

                        waitReturnStartPoint = 0;

                        if (controller.typePatrol == 1 || controller.typePatrol == 2)
                        {
                            controller.SetPatrol();
                        }
                    }
                }
            }
            else
            {
                if (soundFind && !soundPath)
                {
                    SetDestination(lastPoint);
                    soundPath = true;
                }
            }

            // Finishing a commanded move: the enemy is not seeing a target and is within 1.2 units
            // of its destination.
            if (!seeTarget && dstTarget < distanceTarget)
            {
                if (action) {

                    // Sound search: the enemy stops within 0.6 units, then turns toward rotPatrol
                    // until it lies within the full view angle, which ends the search.
                    if (soundFind)
                    {
                        if (agent.hasPath && dstTarget < distanceTarget / 2)
                        {
                            Stop();

                            posPatrol = Vector3.zero;

                        }

                        if(posPatrol == Vector3.zero && rotPatrol != Vector3.zero)
                        {
                            animator.Angle(AngleEuler(this.transform.forward, Direction(rotPatrol)));


                            if (Vector3.Angle(controller.head.forward, Direction(rotPatrol)) < controller.viewAngle)
                            {
                                rotPatrol = Vector3.zero;
                                action = false;
                                soundFind = false;
                                soundPath = false;
                            }
                        }

                    }
                    else
                    {
                        // Alarmed finish by typeAction: 0 picks a new random point, 1 stops at the
                        // post and faces its saved heading, 2 and 3 stop.
                        if (alarm)
                        {
                            if (typeAction == 0)
                            {
                                action = false;
                                RandomPosition();
                            }
                            if (typeAction == 1)
                            {
                                if (agent.hasPath && dstTarget < distanceTarget / 2)
                                {
                                    Stop();

                                    posPatrol = Vector3.zero;

                                }

                                if (posPatrol == Vector3.zero && rotPatrol != Vector3.zero)
                                {
                                    animator.Angle(AngleEuler(this.transform.forward, Direction(rotPatrol)));


                                    if (Vector3.Angle(controller.head.forward, Direction(rotPatrol)) < controller.viewAngle)
                                    {
                                        rotPatrol = Vector3.zero;
                                        action = false;
                                    }
                                }
                            }
                            if (typeAction == 2)
                            {
                                Stop();
                                action = false;
                            }
                            if (typeAction == 3)
                            {
                                Stop();
                                action = false;
                            }
                        }
                        else
                        {
                            // Same endings while calm, chosen by typeActionAfterSeeTarget, which
                            // has no case 3.
                            if (typeActionAfterSeeTarget == 0)
                            {
                                action = false;
                                RandomPosition();
                            }
                            if (typeActionAfterSeeTarget == 1)
                            {
                                if (agent.hasPath && dstTarget < distanceTarget/2)
                                {
                                    Stop();

                                    posPatrol = Vector3.zero;

                                }

                                if (posPatrol == Vector3.zero && rotPatrol != Vector3.zero)
                                {
                                    animator.Angle(AngleEuler(this.transform.forward, Direction(rotPatrol)));


                                    if (Vector3.Angle(controller.head.forward, Direction(rotPatrol)) < controller.viewAngle)
                                    {
                                        rotPatrol = Vector3.zero;
                                        action = false;
                                    }
                                }
                            }
                            if (typeActionAfterSeeTarget == 2)
                            {
                                Stop();
                                action = false;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Unity's own Update, which runs the time-based parts: search glances, the pause after a
    /// sound, and the alarm meter.
    /// </summary>
    void Update()
    {
        // Search timeline: glances at 1.5, 3 and 4.5 s, and at 6 s the after-sight behaviour
        // resumes and becomes typeAction. Seeing the target at any point cancels the search.
        if (findRotate)
        {
            if (!seeTarget)
            {
                timerFindRotate += Time.deltaTime;

                if (timerFindRotate >= 1.5f && !rotateRandom[0])
                {
                    SetRandomAngle(0);
                }
                if (timerFindRotate >= 3 && !rotateRandom[1])
                {
                    SetRandomAngle(1);
                }
                if (timerFindRotate >= 4.5f && !rotateRandom[2])
                {
                    SetRandomAngle(2);
                }


                if (timerFindRotate >= 6)
                {
                    if (typeActionAfterSeeTarget == 0)
                    {
                        RandomPatrol();
                    }
                    else if (typeActionAfterSeeTarget == 1)
                    {
                        StayPath();
                    }
                    else if (typeActionAfterSeeTarget == 2)
                    {
                        GoToClossetServer();
                    }

                    typeAction = typeActionAfterSeeTarget;

                    findRotate = false;
                    DisableRotate();
                }
            }
            else
            {
                findRotate = false;
                DisableRotate();
            }
        }
        else
        {
            // Resets glance flags and timer left over when findRotate was cleared elsewhere.
            if (timerFindRotate != 0)
                DisableRotate();
        }

        if (waitSound)
        {
            if (!seeTarget)
            {
                waitSoundSee += Time.deltaTime;
                if (posPatrol != Vector3.zero && waitSoundSee > 2)
                {
                    StayPath();
                    waitSoundSee = 0;
                    waitSound = false;
                }
            }
        }

        // Alarm meter: for example, after 1.0 s seen and 0.4 s lost, it holds 0.6 and needs 0.9 s
        // more sight; reaching 1.5 calls Alarm with level 0 and removes the arrow.
        if (!alarm)
        {
            if (seeTarget)
            {
                if (timerAlarm < 1.5f)
                {
                    timerAlarm += Time.deltaTime;
                    CanvasFallow.instance.CreateArrowAlarm(this.transform, timerAlarm, 1.5f);
                }
                else
                {
                    alarm = true;
                    GameControllInLevel.instance.Alarm(target, 0);
                    CanvasFallow.instance.DestroyArrowAlarm(this.transform);
                }
            }
            else
            {
                if (timerAlarm > 0)
                {
                    timerAlarm -= Time.deltaTime;
                    CanvasFallow.instance.CreateArrowAlarm(this.transform, timerAlarm, 1.5f);
                }
                else
                {
                    timerAlarm = 0;
                    CanvasFallow.instance.DestroyArrowAlarm(this.transform);
                }
            }
        }
        else
            CanvasFallow.instance.DestroyArrowAlarm(this.transform);
    }
    /// <summary>
    /// Reports sighting state each tick: while seeing, it sends the target's position to the level
    /// controller, otherwise it reports only this enemy. It then handles the chase to the last seen
    /// position.
    /// </summary>
    void _LateUpdate()
    {
        if (!seeTarget)
        {
            fire = false;
            animator.lookAtObj = null;
            broadcastCoorinates = false;
            GameControllInLevel.instance.Broadcaster(this.transform);
        }
        else
        {
            broadcastCoorinates = true;
            GameControllInLevel.instance.BroadcastCoordinates(target, this.transform);
        }

        // After losing sight, the enemy re-issues the path to the last seen position if it has
        // none and the animator is rotating. Otherwise, once the path distance drops below 1.2, it
        // stops and starts the look-around search.
        if (sawTarget)
        {
            if (!seeTarget)
            {
                if (!agent.hasPath && animator.rotate)
                    SetDestination(targetPosition);
                else
                {
                    animator.DistanceToTarget(DistancePath());
                    if (DistancePath() < distanceTarget)
                    {
                        Stop();
                        findRotate = true;
                        sawTarget = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Accepts a target position passed in from outside and counts the target as seen on a clear
    /// line from the head, without a view-cone check. It is ignored while this enemy sees the
    /// target itself.
    /// </summary>
    public void GetCoordinates(Transform target)
    {
        if (!broadcastCoorinates)
        {
            if (!seeTarget)
            {
                RaycastHit hit;
                Vector3 heght = target == PlayerController.instance.myTransform ?
                    target.position + target.up * 1 : target.position;

                bool hits = Physics.Linecast(controller.head.position, heght, out hit, obstacleMask);

                if (!hits)
                {
                    SeeTarget(target);
                }
                else
                    seeTarget = false;
            }
        }
    }
    /// <summary>
    /// Reaction to a close target: saves the post, stops, and looks at the target. startRotation is
    /// kept if already set so the turn-back goes to the first heading. An unarmed enemy already
    /// seeing the target ignores this.
    /// </summary>
    void TurnToTarget(Transform target)
    {
        if (seeTarget && !animator.gun)
            return;

        SetPositionPatrol();

        Stop(false);

        lastPoint = target.position + Vector3.up * 0.1f;

        if (startRotation == Vector3.zero)
            startRotation = this.transform.position + this.transform.forward * 2;
        if (controller.typePatrol == 1 || controller.typePatrol == 2)
        {
            Stop(false);
        }

        findRotate = false;
    }
    /// <summary>
    /// Engages a seen target. An armed enemy stops when within 10 path units; an unarmed one
    /// chases. An armed enemy fires, and an alarmed one smashes a player 0.7 to 1 unit away. It
    /// then records the target and its position, sets both sight flags, and cancels any commanded
    /// move.
    /// </summary>
    public void SeeTarget(Transform target)
    {
        if (!this.enabled)
            return;

        SetPositionPatrol();
        if(DistancePath() <= 10 && agent.hasPath && animator.gun)
        {
            Stop(false);
            animator.fire = false;
        }
        else
        {
            if (!animator.gun)
            {
                SetDestination(target.position);
                fire = true;
            }
        }

        if (!alarm)
        {
            Alerting(target);
        }

        if (animator.gun)
        {
            Fire(target);
        }

        if (target == PlayerController.instance.myTransform)
        {
            if (alarm && Vector3.Distance(myTransform.position, target.position) <= 1 &&
                Vector3.Distance(myTransform.position, target.position) >= 0.7f)
            {
                if (!animator.gun)
                    Stop(false);
                Smash(target);
            }
        }

        this.target = target;
        targetPosition = target.position;

        sawTarget = true;
        seeTarget = true;

        animator.lookAtObj = target;
        action = false;
        soundPath = false;

        GameControllInLevel.SeePlayer();
    }
    /// <summary>
    /// Random.Range with ints gives a whole angle from -90 to 89.
    /// </summary>
    void SetRandomAngle(int value)
    {
        float angle = Random.Range(-90, 90);
        animator.Angle(angle);
        rotateRandom[value] = true;
    }
    void DisableRotate()
    {
        for (int i = 0; i < rotateRandom.Length; i++)
        {
            rotateRandom[i] = false;
        }
        timerFindRotate = 0;
    }
    /// <summary>
    /// Saves the post only when unset, so repeated disturbances keep the first position.
    /// </summary>
    void SetPositionPatrol()
    {
        if(posPatrol == Vector3.zero)
            posPatrol = myTransform.position + Vector3.up * 0.1f;
        if(rotPatrol == Vector3.zero)
            rotPatrol = myTransform.position + myTransform.forward * 2;
    }
    /// <summary>
    /// Raises a level-1 alarm only when the seen body belongs to an EnemyController the level lists
    /// as disabled.
    /// </summary>
    void FindDeadBody(Transform target)
    {
        if (!this.enabled)
            return;

        for (int i = 0; i < GameControllInLevel.instance.enemyController.Count; i++)
        {
            if (!GameControllInLevel.instance.enemyController[i].enabled)
            {
                if (target == GameControllInLevel.instance.enemyController[i].transform)
                {
                    GameControllInLevel.instance.Alarm(target, 1);
                }
            }
        }

    }
    /// <summary>
    /// Plays the firing animation matching the enemy type, stops the agent when within 10
    /// straight-line units, and fires the gun.
    /// </summary>
    void Fire(Transform target)
    {
        if (!this.enabled)
            return;

        fire = true;

        if (controller._typeEnemy == UIEnemy.Type.Enemy)
            animator.Fire();
        else
            animator.FireBigEnemy();

        if (agent.hasPath && dstTarget <= 10)
        {
            Stop(false);
        }

        controller.gun.FireGun(true);

    }
    void Smash(Transform target)
    {
        if (target != null)
            animator.SmashGun(target.position);
    }
    void Alerting(Transform target)
    {

    }
    IEnumerator _WaitAlarm(Transform target)
    {
        yield return new WaitForSeconds(1.5f);
    }
    /// <summary>
    /// First alarm only: reacts by typeAction and then marks the alarm raised. With 3, the enemy
    /// heads to a target within 30 units, and the after-help behaviour then runs in the same call
    /// and becomes typeAction.
    /// </summary>
    public void GetAlarm(Transform target)
    {
        if (!this.enabled)
            return;

        if (!alarm)
        {
            if (typeAction == 0)
            {
                RandomPatrol();
            }
            if (typeAction == 1)
            {
                StayPath();
            }
            if (typeAction == 2)
            {
                GoToClossetServer();
            }
            if (typeAction == 3)
            {
                if (target != null)
                    if (Vector3.Distance(this.transform.position, target.position) < distanceHelp)
                    {
                        HelpAttack(target);
                    }
                if (typeActionAfterHelp == 0)
                {
                    RandomPatrol();
                }
                if (typeActionAfterHelp == 1)
                {
                    StayPath();
                }
                if (typeActionAfterHelp == 2)
                {
                    GoToClossetServer();
                }

                typeAction = typeActionAfterHelp;
            }

            alarm = true;
        }
    }
    void RandomPatrol()
    {
        if (!this.enabled)
            return;

        action = true;
        RandomPosition();

    }
    /// <summary>
    /// Returns to duty: with typePatrol 0 it walks back to the saved post as a commanded move;
    /// otherwise it ends sound searches and lets the controller resume its patrol.
    /// </summary>
    void StayPath()
    {
        if (!this.enabled)
            return;

        if (controller.typePatrol == 0)
        {
            SetPositionPatrol();
            SetDestination(posPatrol);
            action = true;
        }
        else
        {
            action = false;

            soundFind = false;
            soundPath = false;

            controller.SetPatrol();
        }

        if (debug)
        {
            // In debug mode, logs which method called StayPath, using the caller's stack frame;
            // file and line depend on available debug symbols.
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame stackFrame = stackTrace.GetFrame(1);
            string methodName = stackFrame.GetMethod().Name;
            string fileName = stackFrame.GetFileName();
            int lineNumber = stackFrame.GetFileLineNumber();

            Debug.Log("StayPath: " + methodName + "()\n" + fileName + ":" + lineNumber);
        }
    }

    /// <summary>
    /// Guard move: gathers every server plus the console, picks a random point within 3 units of
    /// the closest one, snaps it to the NavMesh (area mask 1, within 3 units) and walks there.
    /// </summary>
    void GoToClossetServer()
    {
        List<Transform> server = new List<Transform>();

        for (int i = 0; i < ControlGame.instance.server.Count; i++)
        {
            server.Add(ControlGame.instance.server[i].transform);
        }

        server.Add(ControlConsole.instance.transform);

        Vector3 target = Random.insideUnitSphere * 3;
        target += GetClosest(server).position;

        NavMeshHit hit;
        NavMesh.SamplePosition(target, out hit, 3f, 1);

        // If the snapped point equals the current destination, the unsnapped random point is used
        // instead.
        if(hit.position != targetPosition)
        {
            target = clossetServer = hit.position;
        }


        SetDestination(target);
        // Stores three times the server-to-guard-point offset, e.g. a point 2 units east gives 6
        // units east.
        clossetServerRotation = target - GetClosest(server).position;
        clossetServerRotation += (target - GetClosest(server).position) * 2;

        StartCoroutine(_Rand());
    }
    /// <summary>
    /// Marks the guard move as commanded only after 3 seconds, so the arrival block in _Update
    /// finishes it later.
    /// </summary>
    IEnumerator _Rand()
    {
        yield return new WaitForSeconds(3);
        action = true;
    }
    void HelpAttack(Transform target)
    {
        action = true;
        SetDestination(target.position);
    }
    /// <summary>
    /// Investigates a heard sound: saves the post, stops, and looks toward the sound. It restarts
    /// the sound wait and always overwrites the turn-back point. Ignored while a target is seen.
    /// </summary>
    public void FindSound(Vector3 pos)
    {
        if (seeTarget)
            return;
        if (!this.enabled)
            return;

        SetPositionPatrol();

        waitSoundSee = 0;

        Stop();

        lastPoint = pos + Vector3.up * 0.1f;

        waitSound = false;

        soundFind = true;
        startRotation = this.transform.position + this.transform.forward * 2;
    }
    /// <summary>
    /// Like FindSound but only turns to look: no sound-search state, and no sight or enabled
    /// checks.
    /// </summary>
    public void SoundEffect(Vector3 pos)
    {

        SetPositionPatrol();

        Stop();

        lastPoint = pos + Vector3.up * 0.1f;
        startRotation = this.transform.position + this.transform.forward * 2;
    }
    /// <summary>
    /// The flag chooses the dead-body list; a transform already listed is not added twice.
    /// </summary>
    public void _OnEnter(Transform target , bool enemy = false)
    {
        if (!enemy)
        {
            if (targets.IndexOf(target) == -1)
                targets.Add(target);
        }
        else
        {
            if (deadEnemy.IndexOf(target) == -1)
                deadEnemy.Add(target);
        }
    }
    public void _OnExit(Transform target, bool enemy = false)
    {
        if (!enemy)
        {
            if (targets.IndexOf(target) != -1)
                targets.RemoveAt(targets.IndexOf(target));
        }
        else
        {
            if (deadEnemy.IndexOf(target) != -1)
                deadEnemy.RemoveAt(deadEnemy.IndexOf(target));
        }
    }
    /// <summary>
    /// Ignored while the agent has no NavMesh owner; otherwise it sets the walking speed, moves the
    /// agent, and records the destination.
    /// </summary>
    public void SetDestination(Vector3 pos)
    {
        if (agent.navMeshOwner != null)
        {
            if (debug)
            {

            }
            animator.speedEnemy = 5;
            agent.SetDestination(pos);
            targetPosition = pos;
        }
    }
    /// <summary>
    /// ResetPath is guarded because the agent stays disabled until Start enables it. Animation
    /// speed is zeroed and firing ended either way, with idle aim optional.
    /// </summary>
    void Stop(bool idleAim = true)
    {
        if(agent.enabled)
            agent.ResetPath();
            
        animator.speedEnemy = 0;
        if (idleAim)
        {
            animator.IdleAim();
        }

        animator.EndFire();
    }
    /// <summary>
    /// Picks a point inside a 15-unit sphere around the enemy and snaps it to the NavMesh within 15
    /// units. A snapped point equal to the current destination is skipped.
    /// </summary>
    public void RandomPosition()
    {
        action = true;
        Vector3 randomDirection = Random.insideUnitSphere * 15;
        randomDirection += base.transform.position;

        NavMeshHit hit;
        NavMesh.SamplePosition(randomDirection, out hit, 15f, 1);

        if (hit.position != targetPosition)
        {
            targetPosition = hit.position;
            
            SetDestination(hit.position);
        }
    }
    /// <summary>
    /// Returns the nearest active entry, or null when none is active. Destroyed entries compare
    /// equal to null in Unity and are removed in place, with the index stepped back so the next
    /// entry is not skipped.
    /// </summary>
    Transform GetClosest(List<Transform> joing)
    {
        Transform bestTarget = null;
        float closestDistance = Mathf.Infinity;
        float distance = 0;
        Vector3 currentPosition = transform.position;
        for (int i = 0; i < joing.Count; i++)
        {
            if (joing[i] != null)
            {
                if (joing[i].gameObject.activeSelf)
                {
                    if (joing[i] != null)
                    {
                        distance = Vector3.Distance(joing[i].transform.position, currentPosition);
                    }

                    if (distance < closestDistance)
                    {
                        bestTarget = joing[i].transform;
                        closestDistance = distance;
                    }
                }
            }
            else
            {
                joing.RemoveAt(i);
                i--;
            }
        }

        return bestTarget;
    }
    /// <summary>
    /// Vector from the head's sight point (head position plus headLine turned into world space) to
    /// the given point.
    /// </summary>
    public Vector3 Direction(Vector3 target)
    {
        return target - (controller.head.position + controller.head.TransformDirection(controller.headLine));
    }
    float TargetAngle(Vector3 target)
    {
        return AngleSigned(transform.position, target, transform.forward);
    }
    /// <summary>
    /// Unsigned angle made negative when the cross product points down, e.g. forward (0,0,1) to
    /// (1,0,1) gives 45 and to (-1,0,1) gives -45.
    /// </summary>
    public float AngleEuler(Vector3 vectorA, Vector3 vectorB)
    {
        float angleA = Vector3.Angle(vectorA, vectorB);
        float sign = Vector3.Cross(vectorA, vectorB).y;
        if (sign < 0)
        {
            angleA = -angleA;
        }
        return angleA;
    }
    /// <summary>
    /// Angle from v1 to v2 in degrees, signed by which side of the plane normal n their cross
    /// product lies on.
    /// </summary>
    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
    }
    /// <summary>
    /// Adds the straight distance from the enemy to each path corner, e.g. corners 2 and 5 units
    /// ahead on a line give 7; no corners give 0.
    /// </summary>
    float DistancePath()
    {
        float distance = 0;

        NavMeshPath path = agent.path;
        for (int i = 0; i < path.corners.Length; i++)
        {
            distance += Vector3.Distance(this.transform.position, path.corners[i]);
        }

        return distance;
    }
    /// <summary>
    /// Unit direction on the XZ plane, e.g. 0 gives (0,0,1) and 90 gives (1,0,0); a local angle is
    /// first offset by the head's yaw.
    /// </summary>
    public Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal)
    {
        if (!angleIsGlobal)
        {
            angleInDegrees += controller.head.eulerAngles.y;
        }
        return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), 0, Mathf.Cos(angleInDegrees * Mathf.Deg2Rad));
    }
}
