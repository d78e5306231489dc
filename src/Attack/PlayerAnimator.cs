/*
 * Drives the player's Animator speed and timed actions, and moves the CharacterController itself
 * when root motion is on. Attack and Throw start timed actions that Update counts down. LateUpdate
 * works out speed from the joystick each frame, and the speed is zero during an action or in a
 * frame after SetSpeed. State reports one state by priority.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
    public enum StateAnimation { Idle, Walk, Run, Attack, Throw, Drag }

    [HideInInspector] public Animator _animator;
    [HideInInspector] public bool attack;
    [HideInInspector] public Transform target;
    public Transform rightHand;

    [SerializeField] private float timeAttack = 1.5f;
    [SerializeField] private float timeThrow = 1f;
    [SerializeField] private float timeRelease = 0.5f;
    [SerializeField] private float speedRun = 4f;
    [SerializeField] private float speedWalk = 1.8f;
    [SerializeField] private float speedRotation = 10f;

    PlayerController player;
    CharacterController _controller;

    bool throwing;
    bool release;
    bool drag;
    bool run;
    bool stop;
    float timerAttack;
    float timerThrow;
    float speed;

    void Awake()
    {
        _animator = GetComponent<Animator>();
        player = GetComponent<PlayerController>();
        _controller = GetComponent<CharacterController>();
    }

    void Update()
    {
        if (attack)
        {
            // The attack pose lasts timeAttack seconds from the latest Attack call.
            timerAttack -= Time.deltaTime;
            if (target != null)
            {
                // The player keeps turning toward the target while the attack lasts.
                Vector3 direction = target.position - transform.position;
                direction.y = 0;
                if (direction != Vector3.zero)
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * speedRotation);
            }
            if (timerAttack <= 0)
                attack = false;
        }

        if (throwing)
        {
            timerThrow += Time.deltaTime;
            // The throw is released only once, at timeRelease (0.5 s of a 1 s throw by default),
            // which calls player.ThrowEvent.
            if (!release && timerThrow >= timeRelease)
            {
                release = true;
                player.ThrowEvent();
            }
            if (timerThrow >= timeThrow)
                throwing = false;
        }
    }

    void LateUpdate()
    {
        // Example: a joystick speed of 0.5 while running gives 0.5 × 4 = 2; limitSpeed forces
        // walking speed.
        speed = (stop || attack || throwing) ? 0 : Joystik.Speed(false, 1) * (run && !player.limitSpeed ? speedRun : speedWalk);
        // The stop from SetSpeed lasts a single frame, so a caller must call it every frame to
        // hold the player still.
        stop = false;

        _animator.SetFloat("Speed", speed);

        // Moves the controller forward here only when root motion is on and the controller is
        // enabled.
        if (speed > 0 && _animator.applyRootMotion && _controller.enabled)
            _controller.Move(transform.forward * speed * Time.deltaTime);
    }

    public StateAnimation State()
    {
        if (attack)
            return StateAnimation.Attack;
        if (throwing)
            return StateAnimation.Throw;
        if (drag)
            return StateAnimation.Drag;
        if (speed > 0)
            return run ? StateAnimation.Run : StateAnimation.Walk;
        return StateAnimation.Idle;
    }

    public void Attack(int type)
    {
        attack = true;
        timerAttack = timeAttack;
        _animator.SetInteger("AttackType", type);
        _animator.SetTrigger("Attack");
    }

    public void Throw(int type)
    {
        _animator.SetInteger("Throw", type);
        // Only type 1 starts the timed throw; other types only set the Animator parameter.
        if (type == 1)
        {
            throwing = true;
            release = false;
            timerThrow = 0;
        }
    }

    public void DragBody(bool value)
    {
        drag = value;
        _animator.SetBool("Drag", value);
    }

    public void SetSpeed()
    {
        stop = true;
    }

    public void SetWalking(bool value)
    {
        run = value;
        _animator.SetBool("Run", value);
    }
}
