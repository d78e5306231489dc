/*
 * Gives an enemy its view and patrol settings, registers it with the level-wide controllers on
 * Start, and equips its saved rifle. SetPatrol picks a destination by typePatrol. ChangePath moves
 * on to the next path point once the current one is close. Find passes a sound to the AI when the
 * enemy is in range. SpawnRiffle looks up the gun name by the ObjBase id and marks the
 * EnemyAnimator as armed.
 */
using BaseSaveSystem;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public UIEnemy.Type _typeEnemy;

    [HideInInspector] public AI ai;
    [HideInInspector] public EnemyAnimator gun;

    public Transform head;
    public Vector3 headLine;
    public float viewAngle = 90f;
    public float lenghtView = 10f;

    [Header("0 - stand, 1 - random, 2 - path")]
    public int typePatrol;
    public List<Transform> pathPoints = new List<Transform>();

    [SerializeField] private Transform handRiffle;
    [SerializeField] private float distancePoint = 1.2f;

    GameObject riffle;
    int currentPoint;
    Vector3 startPosition;

    void Awake()
    {
        ai = GetComponent<AI>();
        gun = GetComponent<EnemyAnimator>();
    }

    void Start()
    {
        // Patrol type 0 returns the enemy to this spawn point.
        startPosition = transform.position;

        // The GameControllInLevel registration is skipped when that controller is absent.
        ControlGame.instance.SetEnemyController(this);
        if (GameControllInLevel.instance != null)
            GameControllInLevel.instance.enemyController.Add(this);

        SpawnRiffle();
    }

    public void SetPatrol()
    {
        if (typePatrol == 0)
        {
            ai.SetDestination(startPosition);
        }
        else if (typePatrol == 1)
        {
            ai.RandomPosition();
        }
        else if (typePatrol == 2 && pathPoints.Count != 0)
        {
            // currentPoint persists between calls, so the patrol resumes at the same point; an
            // empty list sets no destination.
            ai.SetDestination(pathPoints[currentPoint].position);
        }
    }

    public void ChangePath()
    {
        if (pathPoints.Count == 0 || !ai.agent.enabled)
            return;

        // Arrival is measured on the ground plane only, so a point above or below the enemy still
        // counts once it is within distancePoint horizontally.
        Vector3 distance = pathPoints[currentPoint].position - transform.position;
        distance.y = 0;

        if (distance.magnitude < distancePoint)
        {
            // Wraps around to form a loop. Example: with 3 points, index 2 becomes 0.
            currentPoint = (currentPoint + 1) % pathPoints.Count;
            ai.SetDestination(pathPoints[currentPoint].position);
        }
    }

    public void Find(Vector3 pos, int radius)
    {
        // The radius is inclusive: a sound exactly radius units away is still heard.
        if (Vector3.Distance(transform.position, pos) <= radius)
            ai.FindSound(pos);
    }

    public void SpawnRiffle()
    {
        ObjBase objBase = GetComponent<ObjBase>();
        if (objBase == null)
            return;

        // Example: ObjBase id 7 reads the key "InventaryEnemy_7_Gun_0".
        string item = BaseInventary.GetInventaryName("InventaryEnemy_" + objBase.id + "_Gun_0");
        if (item == string.Empty)
            return;

        // Removes any rifle already spawned, so a second call replaces it rather than adding
        // another.
        if (riffle != null)
            Destroy(riffle);

        GameObject prefab = RuntimeResources.Load("Guns/" + item);
        if (prefab != null)
            riffle = Instantiate(prefab, handRiffle != null ? handRiffle : transform);

        // Lets EnemyAnimator.FireGun deal damage.
        gun.gun = true;
    }
}
