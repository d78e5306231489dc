/*
 * Turns trigger contacts around an enemy into AI and player events. A player or drone that enters
 * or leaves is reported to the AI through _OnEnter and _OnExit. A disabled enemy that stays inside
 * is reported with the true flag. While the player stays close, a living enemy facing away offers
 * itself as the player's attack target, and an enemy with its AI disabled offers its ragdoll bones
 * to PointDrag.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyTriggerAction : MonoBehaviour
{
    public AI ai;
    [SerializeField] private float distanceAttack = 1.5f;

    void Awake()
    {
        if (ai == null)
            ai = GetComponent<AI>();
    }

    void OnTriggerEnter(Collider other)
    {
        Transform target = Target(other);
        if (target != null)
            ai._OnEnter(target);
    }

    void OnTriggerStay(Collider other)
    {
        EnemyController enemy = other.GetComponent<EnemyController>();
        // A disabled EnemyController, as DeadBack leaves it, is reported with the flag set; the
        // enemy's own AI is excluded.
        if (enemy != null && !enemy.enabled && enemy.ai != ai)
            ai._OnEnter(enemy.transform, true);

        if (!other.gameObject.CompareTag("Player") || PlayerController.instance == null)
            return;

        PlayerController player = PlayerController.instance;

        Vector3 toPlayer = player.myTransform.position - ai.transform.position;
        toPlayer.y = 0;
        bool near = toPlayer.magnitude <= distanceAttack;
        if (ai.enabled)
        {
            // An angle over 120 degrees between the enemy's forward and the player means the
            // player is behind it. Example: a player straight behind gives 180.
            if (near && Vector3.Angle(ai.transform.forward, toPlayer) > 120)
                player.TargetAttack(ai.transform);
            else if (player.target == ai.transform)
                player.TargetAttack(null);
        }
        else if (near)
        {
            // With the AI disabled, the nearby body offers the transforms of the RagdollManager's
            // list for dragging.
            List<Transform> bones = new List<Transform>();
            foreach (GameObject bone in ai.GetComponent<RagdollManager>().list)
                bones.Add(bone.transform);
            player.PointDrag(bones);
        }
    }

    void OnTriggerExit(Collider other)
    {
        Transform target = Target(other);
        if (target != null)
            ai._OnExit(target);

        // Leaving is reported with the flag for any enemy, whether or not it is disabled.
        EnemyController enemy = other.GetComponent<EnemyController>();
        if (enemy != null)
            ai._OnExit(enemy.transform, true);
    }

    /// <summary>
    /// The player is checked before the drone; any other collider gives null.
    /// </summary>
    Transform Target(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && PlayerController.instance != null)
            return PlayerController.instance.myTransform;
        if (other.gameObject.CompareTag("Drone") && DroneController.instance != null)
            return DroneController.instance.myTransform;
        return null;
    }
}
