/*
 * Turns an enemy's flags into NavMeshAgent speed, body rotation and Animator parameters, and
 * applies its gun and melee damage to the player. _Update is not a Unity message, so something
 * must call it each frame; it counts down the fire and smash cool-downs, rotates the body, sets
 * agent speed and pushes the flags to the Animator. Other code sets speedEnemy and lookAtObj and
 * calls Angle, DistanceToTarget and the fire methods, which only change flags and timers that
 * _Update reads. StateAnimation condenses those flags into one State by priority. DeadBack
 * switches off the controller, AI, agent and Animator and passes the body to the ragdoll.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAnimator : MonoBehaviour
{
    public enum State { Idle, IdleAim, Walk, Run, Rotate, Fire, Smash, Dead }

    [HideInInspector] public bool fire;
    public bool gun;
    [HideInInspector] public bool rotate;
    [HideInInspector] public Transform lookAtObj;
    [HideInInspector] public float speedEnemy;

    [SerializeField] private float speedMove = 0.3f;
    [SerializeField] private float speedRotation = 5f;
    [SerializeField] private float distanceRun = 3f;
    [SerializeField] private float powerFire = 5f;
    [SerializeField] private float rateFire = 0.5f;
    [SerializeField] private float angleFire = 20f;
    [SerializeField] private float powerSmash = 10f;
    [SerializeField] private float timeSmash = 1f;
    [SerializeField] private LayerMask obstacleMask;

    Transform myTransform;
    Animator _animator;
    NavMeshAgent agent;
    EnemyController controller;
    AI ai;

    float targetAngle;
    bool aim;
    bool run;
    bool moving;
    bool dead;
    float timerFire;
    float timerSmash;

    void Awake()
    {
        myTransform = GetComponent<Transform>();
        _animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        controller = GetComponent<EnemyController>();
        ai = GetComponent<AI>();
    }

    public void _Update()
    {
        if (timerFire > 0)
            timerFire -= Time.deltaTime;
        if (timerSmash > 0)
            timerSmash -= Time.deltaTime;

        // A look-at object wins over a turn requested through Angle and cancels it.
        if (lookAtObj != null)
        {
            rotate = false;
            Turn(lookAtObj.position - myTransform.position);
        }
        else if (rotate)
        {
            Quaternion rotation = Quaternion.Euler(0, targetAngle, 0);
            // Lerp closes a share of the remaining angle each frame: with speedRotation 5 at 60
            // fps, about 8%. Because it only eases in, the turn is ended once it comes within 1
            // degree.
            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, rotation, Time.deltaTime * speedRotation);
            if (Quaternion.Angle(myTransform.rotation, rotation) < 1)
                rotate = false;
        }

        // Example: speedEnemy 1 and speedMove 0.3 give 0.3 when walking and 0.6 when running.
        agent.speed = speedEnemy * speedMove * (run ? 2 : 1);
        // Needs a real path and measurable velocity, so a stopped or disabled agent counts as not
        // moving even when speedEnemy is above zero.
        moving = speedEnemy > 0 && agent.enabled && agent.hasPath && agent.velocity.magnitude > 0.01f;

        // Walking drops the aim pose; it comes back only through Fire, FireBigEnemy or IdleAim.
        if (moving)
            aim = false;

        // The Animator gets 0 when standing, 1 when walking and 2 when running.
        _animator.SetFloat("Speed", moving ? (run ? 2 : 1) : 0);
        _animator.SetBool("Fire", fire);
        _animator.SetBool("Aim", aim);
    }

    void Turn(Vector3 direction)
    {
        direction.y = 0;
        if (direction == Vector3.zero)
            return;
        myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * speedRotation);
    }

    public void Angle(float angle)
    {
        // The angle is relative to the current yaw. Example: yaw 350 plus 30 gives 380, which
        // Quaternion.Euler treats as 20.
        targetAngle = myTransform.eulerAngles.y + angle;
        rotate = true;
    }

    public void DistanceToTarget(float distance)
    {
        // With the default distanceRun of 3, a distance of 5 makes the enemy run and 2 makes it
        // walk.
        run = distance > distanceRun;
    }

    public void Fire()
    {
        fire = true;
        aim = true;
        _animator.SetInteger("FireType", 0);
    }

    public void FireBigEnemy()
    {
        fire = true;
        aim = true;
        _animator.SetInteger("FireType", 1);
    }

    /// <summary>
    /// A false value only clears the fire flag. A shot deals damage only when the enemy holds a gun
    /// and the rate timer has run out.
    /// </summary>
    public void FireGun(bool value)
    {
        fire = value;
        if (!value || !gun || timerFire > 0)
            return;

        // The cool-down restarts even if the angle or line-of-sight test below then fails, so a
        // miss also costs rateFire seconds.
        timerFire = rateFire;

        Vector3 target = PlayerController.instance.targetFire.position;
        Vector3 direction = target - myTransform.position;
        // The angle test ignores height, but the line-of-sight test below runs in full 3D from the
        // head to the target.
        direction.y = 0;

        RaycastHit hit;
        // A hit needs the player within angleFire degrees of the enemy's forward (20 by default)
        // and nothing on obstacleMask between head and target.
        if (Vector3.Angle(myTransform.forward, direction) < angleFire &&
            !Physics.Linecast(controller.head.position, target, out hit, obstacleMask))
        {
            PlayerController.instance.PlayerLive(powerFire);
        }
    }

    public void EndFire()
    {
        fire = false;
    }

    public void IdleAim()
    {
        aim = true;
    }

    /// <summary>
    /// Unlike Turn, this snaps the body to face the target. Once the cool-down allows it, damage is
    /// dealt at once with no distance or obstacle test.
    /// </summary>
    public void SmashGun(Vector3 target)
    {
        if (timerSmash > 0)
            return;

        timerSmash = timeSmash;
        Vector3 direction = target - myTransform.position;
        direction.y = 0;
        if (direction != Vector3.zero)
            myTransform.rotation = Quaternion.LookRotation(direction);

        _animator.SetTrigger("Smash");
        PlayerController.instance.PlayerLive(powerSmash);
    }

    /// <summary>
    /// Clearing the flags and lookAtObj, then disabling the components, leaves nothing to drive the
    /// body; from now on StateAnimation reports Dead.
    /// </summary>
    public void DeadBack()
    {
        dead = true;
        fire = false;
        rotate = false;
        speedEnemy = 0;
        lookAtObj = null;

        controller.enabled = false;
        ai.enabled = false;
        agent.enabled = false;
        _animator.enabled = false;

        CanvasFallow.instance.DestroyArrowAlarm(myTransform);

        RagdollManager ragdoll = GetComponent<RagdollManager>();
        if (ragdoll != null)
            ragdoll.StartRagdoll();
    }

    /// <summary>
    /// Priority is Dead, Smash, Fire, Rotate, moving, then aim: an enemy that fires while turning
    /// reports Fire.
    /// </summary>
    public State StateAnimation()
    {
        if (dead)
            return State.Dead;
        if (timerSmash > 0)
            return State.Smash;
        if (fire)
            return State.Fire;
        if (rotate)
            return State.Rotate;
        if (moving)
            return run ? State.Run : State.Walk;
        return aim ? State.IdleAim : State.Idle;
    }
}
