/*
 * Runs the player character: reads the joystick each frame, rotates or moves through the
 * CharacterController, and tracks stamina, health, invisibility time and flame damage. Awake
 * caches components and publishes the static instance. Start is a coroutine that loads upgrade
 * values from Improvement and PlayerSave when loadFeatures is set, or fixed values otherwise, then
 * builds the gun. Grenades follow OpenThrow, then Throw, then ThrowEvent, sharing typeGrenade and
 * currentThrow. Gun mode, dragging and invisibility are boolean toggles that other objects switch
 * by calling SetGun, DragBody and Invisible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class PlayerController : MonoBehaviour
{
    [HideInInspector]
    public CharacterController _controller;
    PlayerAnimator _animator;

    /// <summary>
    /// Set in Awake, so the most recently awakened player is the one other scripts reach, such as
    /// ProjectorSound reading targetMask.
    /// </summary>
    public static PlayerController instance;
    [HideInInspector]
    public Transform myTransform;
    [SerializeField]
    private Transform arm;
    private bool dragBody; 
    [HideInInspector]
    public Transform target;
    Transform targetDrag;

    [SerializeField] private CapsuleCollider playerEvent;
    /// <summary>
    /// Body colliders kept kinematic until Dead turns them into physics bodies; Awake reads index
    /// 9, so the array needs at least ten entries.
    /// </summary>
    [SerializeField] private CapsuleCollider[] capsule;

    public Trajectory trajectory;
    [HideInInspector]
    public bool currentThrow;

    public bool loadFeatures = true;

    /// <summary>
    /// Height captured in Awake; Update snaps the player back to it whenever it drifts more than
    /// 0.1 up or down outside the Attack state.
    /// </summary>
    private float startPosY;

    [HideInInspector]
    public float live;
    [HideInInspector]
    public float liveStart;
    [SerializeField]
    private float speedRotation = 10;
    [SerializeField]
    private float speedChangeColor = 1F;
    [SerializeField]
    private float speedSound = 1F;
    [HideInInspector]
    public bool keyDoor;

    List<AudioSource> _audio = new List<AudioSource>();

    [SerializeField]
    private Renderer _renderer;
    [SerializeField]
    private Color normalColor;
    [SerializeField]
    private Color invisibleColor;
    [SerializeField]
    private Color colorOutline;
    [SerializeField, Range(0, 5)]
    private float outlineHeight;
    private float outline;
    [HideInInspector]
    public bool _invisible;
    [HideInInspector]
    public bool inv;
    /// <summary>
    /// Colour seen on the previous ColorInvisible pass; while it equals the material colour no
    /// fading runs, so SetLastColor sets it to red to restart the fade.
    /// </summary>
    Color lastCoor;
    Color lastColorShadow;
    Color currentOutline;
    /// <summary>
    /// Seconds left of invisibility, counted down in Update from startInvisible.
    /// </summary>
    private float timerInvsible;
    private float startInvisible;
    /// <summary>
    /// Mirrors _invisible; when the countdown passes zero while it is true, Update calls Invisible
    /// to switch invisibility off.
    /// </summary>
    bool activeButton;

    [HideInInspector]
    public bool shadow;

    bool onceShadow = true;
    bool onceHigh = true;

    public LayerMask targetMask;
    public LayerMask maskForBan;
    public GameObject radiusEffect;
    private float startShield;
    public AudioListener listener;
    [HideInInspector]
    public float radiusGrenade;
    [HideInInspector]
    public Transform targetFire;
    bool tutorial;

    /// <summary>
    /// The handler is registered only while this component is enabled and removed again in
    /// OnDisable.
    /// </summary>
    private void OnEnable()
    {
        TiminigUpdate.myUpdate += _Update;
    }
    private void OnDisable()
    {
        TiminigUpdate.myUpdate -= _Update;
    }

    void Awake()
    {
        _controller = GetComponent<CharacterController>();
        _animator = GetComponent<PlayerAnimator>();
        myTransform = GetComponent<Transform>();
        instance = this;
        startPosY = transform.position.y;
        _renderer.material.color = normalColor;
        targetFire = capsule[9].transform;
    }

    Vector3 point;
    Vector3 hitPoint;
    Vector3 lastCorner;
    Vector3 lastPosition; //Вектор последнего дтижения персонажа
    [SerializeField]
    private Material[] _mat;
    float lenghtPath;
    Vector3 targetPoint;
    GameObject objVector;
    GameObject objVec;
    float lenghtValue;

    [HideInInspector]
    public Door _doorHacking;
    [HideInInspector]
    public ConsoleCamera _cameraHacking;

    /// <summary>
    /// Material, invisibility duration and stats come from saved upgrade levels when loadFeatures
    /// is true; otherwise live is 100 and stamina 20.
    /// </summary>
    IEnumerator Start()
    {
        lastPosition = transform.position;
        Material m = Instantiate(_renderer.material);
        if (loadFeatures) m.SetTexture("_MainTex", RuntimeResources.assets["player_texture"].LoadAsset<Texture>(PlayerSave.GetInt("Player_texture_", false).ToString()));
        _renderer.material = m;
        radiusEffect.SetActive(false);
        if (TutorialGame.Tutorial.MiniTutorial())
        {
            // The mini tutorial always gives 7 seconds of invisibility, whatever the upgrade
            // level.
            timerInvsible = startInvisible = 7;
        }
        else
        {
            if (loadFeatures) timerInvsible = startInvisible = Improvement.GetData("TimeInvisible");
        }

        BaseSaveSystem.ObjBase objBase = GetComponent<BaseSaveSystem.ObjBase>();
        if (loadFeatures)
        {
            live = liveStart = Improvement.GetValue("Player", "Live", PlayerSave.GetInt("PlayerLiveLevel", false), "step");
            lenghtThrow = Improvement.GetValue("Player", "Lenght", PlayerSave.GetInt("RadiusPlayerGrenadeLevel", false), "step");
            maxWalk = currentWalk = Improvement.GetValue("Player", "Endurance", PlayerSave.GetInt("PlayerEnduranceLevel", false), "step");
        }
        else
        {
            live = liveStart = 100; maxWalk = currentWalk = 20;
        }
        LevelUI.instance.SetFilledWalk(maxWalk, currentWalk);
        CheckInvisible();
        LevelUI.instance.playerLiveImg.fillAmount = 1;

        // Ragdoll colliders must not simulate while the character is animated; Dead releases them.
        for (int i = 0; i < capsule.Length; i++)
        {
            capsule[i].GetComponent<Rigidbody>().isKinematic = true;
        }
        // Overrides the inspector value, so invisibility always fades the outline toward 5.
        outlineHeight = 5;
        tutorial = TutorialGame.Tutorial.Check();
        objVector = new GameObject("VectorMove");
        objVec = new GameObject("VecLine");
        _animator.SetWalking(runing);
        CreateGun();
        if (tutorial) LevelUI.instance.butGunMode.SetActive(false);
        yield return new WaitForSeconds(1);
        shadowBan = true;
    }
    GameObject objGun;
    /// <summary>
    /// Rebuilds the gun from inventory cell 5 of the player inventory, with the cell value passed
    /// to PlayerGun.Set. In the tutorial gun_0 with value 8 is always created and becomes
    /// playerGun. Without loadFeatures the testGun prefab is used with value 5. The gun starts
    /// inactive until SetGun turns on gun mode.
    /// </summary>
    public void CreateGun()
    {
        if (loadFeatures)
        {
            if (InventaryControll.GetCellName("InventaryPlayer_", 5) != string.Empty)
            {
                if (objGun != null)
                {
                    Destroy(objGun);
                }
                // SetGun toggles, so when gun mode is on this switches it off with the old gun
                // before the new one is set up; SetGun does nothing during a throw.
                if (haveGun) SetGun();
                playerGun = null;
                objGun = Instantiate(RuntimeResources.assets["player_gun"].LoadAsset<GameObject>("gun_" + PlayerGun.ConvertItemToGun(InventaryControll.GetCellName("InventaryPlayer_", 5))), defaultPosition);
               if (objGun != null)
                {
                    playerGun = objGun.GetComponent<PlayerGun>();
                    playerGun.Set(defaultPosition, firePosition, InventaryControll.GetCellValue("InventaryPlayer_", 5));
                }
            }
            else
            {
                if (!tutorial)
                {
                    if (haveGun) SetGun();
                    if (objGun != null)
                    {
                        Destroy(objGun);
                    }
                    playerGun = null;
                }
            }
            if (tutorial)
            {
                GameObject obj = Instantiate(RuntimeResources.assets["player_gun"].LoadAsset<GameObject>("gun_" + 0), defaultPosition);
                if (obj != null)
                {
                    playerGun = obj.GetComponent<PlayerGun>();
                    playerGun.Set(defaultPosition, firePosition, 8);
                }
            }
        }
        else
        {
            objGun = Instantiate(testGun, defaultPosition);
            if (objGun != null)
            {
                playerGun = objGun.GetComponent<PlayerGun>();
                playerGun.Set(defaultPosition, firePosition, 5);
            }
        }
        if (playerGun != null) playerGun.Active(false);
        LevelUI.instance.butGunMode.SetActive(playerGun != null);
        // The stealth button and gun mode exclude each other.
        LevelUI.instance.butStealth.SetActive(!haveGun);
    }

    /// <summary>
    /// Without a gun the joystick only rotates the player; the controller is switched on with input
    /// and off 1.4 seconds after input stops, tracked by timerPos. In gun mode the player faces the
    /// camera direction and moves with Move.
    /// </summary>
    private void Update()
    {
        if (myTransform.position.y < startPosY - 0.1f && _animator.State() != PlayerAnimator.StateAnimation.Attack)
        {
            if (loadFeatures) myTransform.position = new Vector3(myTransform.position.x, startPosY, myTransform.position.z);
        }
        else
        if (myTransform.position.y > startPosY + 0.1f && _animator.State() != PlayerAnimator.StateAnimation.Attack)
        {
            if (loadFeatures) myTransform.position = new Vector3(myTransform.position.x, startPosY, myTransform.position.z);
        }
        timerPos -= Time.deltaTime;
        // Control runs only while the camera follows this player, no attack plays and the animator
        // is not paused; otherwise the animator speed is refreshed.
        if (FallowCamera.instance.target == myTransform && _animator.State() != PlayerAnimator.StateAnimation.Attack && _animator._animator.speed > 0)
        {
            if (!haveGun)
            {
                if (Joystik.InputJoystik(false) != Vector3.zero && _animator.State() != PlayerAnimator.StateAnimation.Throw && !currentThrow)
                {
                    myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(Joystik.InputJoystik(false)), Time.deltaTime * speedRotation);
                    timerPos = 1.4F;
                    if (!_controller.enabled)
                    {
                        _controller.enabled = true;
                    }
                }
                else
                if (timerPos < 0)
                {
                    _controller.enabled = false;
                }
            }
            else
            {
                if (!_controller.enabled)
                {
                    _controller.enabled = true;
                }
                myTransform.rotation = Quaternion.Lerp(myTransform.rotation, FallowCamera.instance.forwardCamera.rotation, Time.deltaTime * speedRotation);
                // Speed is 4 units per second, or 1.8 once stamina is spent; a partial joystick
                // limit scales it, so maxSpeedJoystic 0.5 gives 2.
                if (maxSpeedJoystic == 1)
                {
                    speedMoveController = limitSpeed ? 1.8F : 4;
                }
                else
                {
                    speedMoveController = maxSpeedJoystic * (limitSpeed ? 1.8F : 4);
                }
                if (_animator.State() != PlayerAnimator.StateAnimation.Throw)
                {
                    _controller.Move(Joystik.InputJoystik(false) * speedMoveController * Time.deltaTime);
                }
            }
        } else
        {
            _animator.SetSpeed();
        }
        // Faces the attack target, then keeps only the yaw so the body stays upright.
        if (target != null && _animator.attack)
        {
            Vector3 diretion = target.position - myTransform.position;
            myTransform.rotation = Quaternion.LookRotation(diretion);
            myTransform.rotation = Quaternion.Euler(0, myTransform.eulerAngles.y, 0);
        }

        // Each frame the dragged joint is pinned to the arm and the ragdoll owner refreshes its
        // spring joint.
        if (targetDrag != null && dragBody)
        {
            targetDrag.position = arm.position;
            targetDrag.transform.root.gameObject.GetComponent<RagdollManager>().DragBody(arm, targetDrag.gameObject.GetComponent<Rigidbody>());
        }
       
        // The timer counts down whether or not invisibility is on; the on-screen countdown shows
        // only while inv is true.
        if (timerInvsible >= 0)
        {
            timerInvsible -= Time.deltaTime;
            if (inv)
            {
                CanvasFallow.instance.CreateInvisible(myTransform, startInvisible, timerInvsible, LocalizationManager.GetWord("Game_Invisible"), -40, !_invisible);
            }
        }
        else
        {
            if (activeButton)
            {
                Invisible();
            }
        }
        if (Joystik.Speed(false, 1) > 0.01f && loadFeatures)
        {
            LevelMenu.instance.SetButtonTimerBomb(false, 0);
        }
        ColorInvisible(_invisible);

        // Running with the stick past 0.7 drains one stamina unit per second and sets limitSpeed
        // at zero; otherwise stamina refills at 1.3 per second. With maxWalk 20 that is 20 seconds
        // of running and about 15 seconds to refill.
        if (runing && Joystik.Speed(false,1) > 0.7F && FallowCamera.instance.target == myTransform)
        {
            if (currentWalk > 0)
            {
                currentWalk -= Time.deltaTime;
                limitSpeed = false;
            } else
            {
                limitSpeed = true;
            }
        } else
        {
            if (currentWalk <= maxWalk)
            {
                currentWalk += Time.deltaTime * 1.3F;
            }
        }
        LevelUI.instance.SetFilledWalk(maxWalk, currentWalk);

        // Flame damage applies powerFlame per second and stops 3 seconds after the last Flame
        // call.
        if (flame.isPlaying)
        {
            timerParticle += Time.deltaTime;
            if (timerParticle > 3) flame.Stop();
            PlayerLive(powerFlame * Time.deltaTime);
        }
    }
    private float lenghtThrow;
    int typeGrenade;
    public void _Update()
    {
    }

    /// <summary>
    /// Every enemy collider on targetMask within _size of the player is told it sees the player.
    /// </summary>
    public void SizeSphereSound(float _size)
    {
        Collider[] _col = Physics.OverlapSphere(myTransform.position, _size, targetMask);
        for (int i = 0; i < _col.Length; i++)
        {
            if (_col[i].GetComponent<EnemyController>() != null) _col[i].GetComponent<EnemyController>().ai.SeeTarget(myTransform);
        }
    }

    /// <summary>
    /// Plays the attack and kills the target from behind, then clears the target through
    /// TargetAttack, which also hides the attack button.
    /// </summary>
    public void Attack(int type)
    {
        if (target != null)
        {
            _animator.Attack(type);
            target.gameObject.GetComponent<EnemyAnimator>().DeadBack();
        }
        LevelUI.instance.buttonAttack.SetActive(target != null && !runing);
        TargetAttack(null);
    }

    /// <summary>
    /// The attack button shows only when a target exists and runing is false; the animator aims at
    /// the target's TargetBack child.
    /// </summary>
    public void TargetAttack(Transform _target)
    {
        target = _target;
        LevelUI.instance.buttonAttack.SetActive(_target != null && !runing);
        if (_target != null)
        {
            _animator.target = _target.Find("TargetBack");
        }
    }
    /// <summary>
    /// Picks the drag point nearest the arm.
    /// </summary>
    public void PointDrag(List<Transform> _point)
    {
        targetDrag = GetClosest(_point);
    }

    /// <summary>
    /// Toggles dragging; while dragging the player's body capsules become triggers, and releasing
    /// also forgets the dragged point.
    /// </summary>
    public void DragBody()
    {
        dragBody = dragBody ? false : true;
        _animator.DragBody(dragBody);
        if (!dragBody)
        {
            targetDrag = null;
        }
        for (int i = 0; i < capsule.Length; i++)
        {
            capsule[i].isTrigger = dragBody;
        }
    }

    [SerializeField]
    GameObject healthEffect;

    /// <summary>
    /// Shows the healing effect for 5 seconds.
    /// </summary>
    public void HealthEffect()
    {
        healthEffect.SetActive(true);
        StartCoroutine(_health());
    }

    IEnumerator _health()
    {
        yield return new WaitForSeconds(5);
        healthEffect.SetActive(false);
    }

    [SerializeField]
    private ParticleSystem flame;
    float timerParticle;
    /// <summary>
    /// Each call restarts the 3-second burn window and replaces the damage rate.
    /// </summary>
    public void Flame(float value)
    {
        if (!flame.isPlaying)
        {
            flame.Play();
        }
        timerParticle = 0;
        powerFlame = value;
    }

    float powerFlame;

    /// <summary>
    /// Releases a dragged body, if any.
    /// </summary>
    public void Annihilator()
    {
        if (dragBody) DragBody();
    }

    /// <summary>
    /// Types 0 and 2 get no radius; other types read it from the saved upgrade level. In the mini
    /// tutorial only type 3 gets a radius, 40. The radius and throw length go to the trajectory
    /// preview.
    /// </summary>
    public void OpenThrow(bool _open, int _type)
    {
        float radiusGerenade = 0;
        if (!TutorialGame.Tutorial.MiniTutorial())
        {
            if (_type != 0 && _type != 2) radiusGerenade = radiusGrenade = Improvement.GetValue("Grenade", "GrenadeRadius_" + _type, PlayerSave.GetInt("GrenadeRadius_" + _type + "Level", false), "step");
        } else
        {
            if (_type == 3) radiusGerenade = radiusGrenade = 40;
        }
        trajectory.TrajectoryGrenade(_open, _type, radiusGerenade, lenghtThrow);
    }

    public bool haveGun;

    /// <summary>
    /// Types 5 and 6 are placed at the player's feet at world height 0 with no throw animation;
    /// others start the first throw stage. Repeated calls during a throw are ignored.
    /// </summary>
    public void OpenThrow(int _type)
    {
        if (_animator.State() == PlayerAnimator.StateAnimation.Throw) return;
        typeGrenade = _type;
        if (typeGrenade != 5 && typeGrenade != 6)
            _animator.Throw(0);
        else
        {
            Vector3 pos = PlayerController.instance.myTransform.position;
            pos.y = 0;
            GameObject obj = UnityEngine.Object.Instantiate(RuntimeResources.Load("Grenade/" + (typeGrenade == 5?"TB_Sound":"TB_laser")), pos, Quaternion.identity);
        }
     }

    /// <summary>
    /// currentThrow blocks joystick rotation in Update until ThrowEvent releases the grenade.
    /// </summary>
    public void Throw()
    {
        if (_animator.State() == PlayerAnimator.StateAnimation.Throw) return;
        currentThrow = true;
        _animator.Throw(1);
        trajectory.SetTarget();
        ScoreLevel.SetLevelScore(ScoreLevel.TypeLevelScore.UsedGrenade, false);
    }
    
    public void ThrowEvent()
    {
        trajectory.ThrowGrenade();
        currentThrow = false;
    }

    /// <summary>
    /// Spawns Grenade_ plus the last typeGrenade at the right hand with upgraded radius and combat
    /// power; types 0 and 2 get radius 0.
    /// </summary>
    public void ThrowFromGun()
    {
        GameObject obj = UnityEngine.Object.Instantiate(RuntimeResources.Load("Grenade/Grenade_" + typeGrenade), _animator.rightHand.position, Quaternion.identity);
        float radiusGerenade = 0;
        if (typeGrenade != 0 && typeGrenade != 2) radiusGerenade = radiusGrenade = Improvement.GetValue("Grenade", "GrenadeRadius_" + typeGrenade, PlayerSave.GetInt("GrenadeRadius_" + typeGrenade + "Level", false), "step");
        obj.GetComponent<Grenade>()._Start(typeGrenade, radiusGerenade, Improvement.GetValue("Grenade", "Combat", PlayerSave.GetInt("CombatGrenadePowerLevel", false), "step"));
    }

    bool shadowBan;

    /// <summary>
    /// No damage in the tutorial. Death needs live below zero, so exactly 0 survives; with
    /// liveStart 100, a hit of 30 sets the bar to 0.7.
    /// </summary>
    public void PlayerLive(float power)
    {
        if (tutorial) return;
        live -= power;
        LevelUI.instance.playerLiveImg.fillAmount = live / liveStart;
        if (live < 0) Dead();
    }

    /// <summary>
    /// Clamps to liveStart; unlike PlayerLive it also runs in the tutorial.
    /// </summary>
    public void SetLive(float value)
    {
        if (value < liveStart)
        {
            live = value;
        } else
        {
            live = liveStart;
        }
        LevelUI.instance.playerLiveImg.fillAmount = live / liveStart;
        if (live < 0) Dead();
    }

    public void SetLastColor()
    {
        lastCoor = Color.red;
    }

    /// <summary>
    /// Turning on takes one Item5 from its first inventory slot, removes the slot once empty,
    /// restarts the timer, scores and saves. Turning off removes the countdown and refreshes the
    /// item button.
    /// </summary>
    public void Invisible()
    {
        SetLastColor();
        inv = inv ? false : true;
        _invisible = inv;
        activeButton = _invisible;
        if (_invisible)
        {
            int solt = InventaryControll.FirstCellItem("InventaryPlayer_", "Item5");
            MenuTypeItem.instance.SetDeactive(7);
            if (InventaryControll.GetCellValue("InventaryPlayer_", solt) > 0)
            {
                InventaryControll.SetCell("InventaryPlayer_", solt, InventaryControll.GetCellValue("InventaryPlayer_", solt) - 1, false);
            }
            if (InventaryControll.GetCellValue("InventaryPlayer_", solt) <= 0)
            {
                InventaryControll.RemoveCell("InventaryPlayer_", solt, false);
            }
            timerInvsible = startInvisible;
            ScoreLevel.SetShadowScore(ScoreLevel.TypeShadowScore.UseInvisible, false);
            PlayerSave.Save(true);

            Analytics.CustomEvent("Use invisible with time: " + timerInvsible, new Dictionary<string, object>());
            if (tutorial) Analytics.CustomEvent("Tutorial: Used invisible", new Dictionary<string, object>());
        } else
        {
            CanvasFallow.instance.DestroyInvisible();
            CheckInvisible();
        }
    }

    /// <summary>
    /// Shows the invisibility button with the total Item5 count only when the player owns one and
    /// is visible.
    /// </summary>
    public void CheckInvisible()
    {
        if (InventaryControll.CheckForInventary("InventaryPlayer_", "Item5") && !_invisible)
        {
            MenuTypeItem.instance.SetActive(7);
            LevelUI.instance.numberInvisible.text = InventaryControll.CheckAllValue("InventaryPlayer_", "Item5").ToString();
        }
    }

    [HideInInspector]
    public bool runing = true;
    [HideInInspector]
    public bool limitSpeed;
    private float maxWalk;
    private float currentWalk;
    [HideInInspector]
    public float maxSpeedJoystic = 1f;

    /// <summary>
    /// Toggles runing; gun mode is offered only while runing and a gun exists, and in the tutorial
    /// only once tutorialGun is set.
    /// </summary>
    public void SetWalk()
    {
        runing = !runing;
        _animator.SetWalking(runing);
        LevelUI.instance.imgWalk.sprite = runing ? LevelUI.instance.spriteWalk[0] : LevelUI.instance.spriteWalk[1];
        LevelUI.instance.butGunMode.SetActive(runing && playerGun != null);
        if (tutorial)
        {
            if (!tutorialGun) LevelUI.instance.butGunMode.SetActive(false);
        }
    }

    /// <summary>
    /// Ignored during a throw. With a gun, root motion is turned off so Update's Move call alone
    /// positions the player.
    /// </summary>
    public void SetGun()
    {
        if (_animator.State() == PlayerAnimator.StateAnimation.Throw) return;
        haveGun = haveGun ? false : true;
        _animator._animator.SetBool("HaveGun", haveGun);
        LevelUI.instance.butStealth.SetActive(!haveGun);
        if (instance.loadFeatures)
        {
            LevelMenu.instance.ThrowCloseMove(false);
        }
        if (playerGun != null)
        {    
            playerGun.Active(haveGun);
            _animator._animator.applyRootMotion = !haveGun;
            if (TutorialGame.Tutorial.Check())
            {
                FirstTutorial.instance.SelectGunMode();
            }
        }
    }

    public float angleRotation;
    /// <summary>
    /// Fades colour and outline toward the invisible look, or back to normal unless shadow is set.
    /// Once a lerp no longer changes the colour, fading stops until SetLastColor.
    /// </summary>
    private void ColorInvisible(bool invs)
    {
        if (lastCoor != _renderer.material.color)
        {
            lastCoor = _renderer.material.color;
            if (invs)
            {
                _renderer.material.color = Color.Lerp(_renderer.material.color, invisibleColor, Time.deltaTime * speedChangeColor);
                outline = Mathf.Lerp(outline, outlineHeight, Time.deltaTime * speedChangeColor);
                _renderer.material.SetFloat("_Outline", outline);
                _renderer.material.SetColor("_OutlineColor", colorOutline);
            } else
            {
                if (!shadow)
                {
                    _renderer.material.color = Color.Lerp(_renderer.material.color, normalColor, Time.deltaTime * speedChangeColor);
                    outline = Mathf.Lerp(outline, 0, Time.deltaTime * speedChangeColor);
                    _renderer.material.SetFloat("_Outline", outline);
                }
            }
        }
    }

    public void SetColorShadow()
    {
        lastColorShadow = Color.green;
        currentOutline = Color.black;
    }

    public FreezeObject ice;

    /// <summary>
    /// Turns the body into a ragdoll: animation and controller off, capsules solid and simulated,
    /// then disables this script so Update stops.
    /// </summary>
    public void Dead()
    {
        GetComponent<Animator>().enabled = false;
        _animator.enabled = false;
        this.GetComponent<CharacterController>().enabled = false;
        for (int i = 0; i < capsule.Length; i++)
        {
            capsule[i].isTrigger = false;
            capsule[i].GetComponent<Rigidbody>().isKinematic = false;

        }
        LevelMenu.instance.DeadPlayer();
        this.enabled = false;
    }

    [HideInInspector]
    public PlayerGun playerGun;
    [SerializeField]
    private GameObject testGun;

    [SerializeField]
    private Transform defaultPosition;
    [SerializeField]
    private Transform firePosition;
    float timerPos;

    /// <summary>
    /// Linear scan by distance to the arm; returns null for an empty list and keeps the first of
    /// equal distances.
    /// </summary>
    public Transform GetClosest(List<Transform> joing)
    {
        Transform trans = null;
        float minDist = Mathf.Infinity;
        int i = 0;
        Vector3 currentPos = arm.position;
        foreach (Transform t in joing)
        {
            float dist = Vector3.Distance(t.position, currentPos);
            if (dist < minDist)
            {
                trans = t;
                minDist = dist;
            }
            i++;
        }
        return trans;
    }
    float speedMoveController;
    [HideInInspector]
    public bool tutorialGun;
}
