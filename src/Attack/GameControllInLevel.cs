/*
 * Coordinates the enemies in the level. It keeps the list the EnemyControllers add themselves to,
 * spreads an alarm to every enabled one, and passes a target's position from one broadcasting
 * enemy to the rest. It also sends one-time analytics events. _Start resets the per-attempt state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class GameControllInLevel : MonoBehaviour
{
    public static GameControllInLevel instance;
    public static bool afterListAttack;

    [HideInInspector] public List<EnemyController> enemyController = new List<EnemyController>();

    /// <summary>
    /// Static so the static SeePlayer can use it; _Start resets it.
    /// </summary>
    static bool seePlayer;
    bool alarm;
    Transform broadcaster;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        // Drops enemies whose objects were destroyed; Unity reports those as null.
        enemyController.RemoveAll(enemy => enemy == null);
        broadcaster = null;
        alarm = false;
        seePlayer = false;

        if (afterListAttack)
        {
            Analytics.CustomEvent("Level: Attack after list attack", new Dictionary<string, object>());
            afterListAttack = false;
        }
    }

    public void Alarm(Transform target, int type)
    {
        // The analytics event fires only on the first alarm after _Start, but every call still
        // alarms the enemies; type 0 means the target was seen, any other value means a body was
        // found.
        if (!alarm)
        {
            alarm = true;
            Analytics.CustomEvent(type == 0 ? "Level: Alarm, target seen" : "Level: Alarm, dead body found", new Dictionary<string, object>());
        }

        for (int i = 0; i < enemyController.Count; i++)
        {
            if (enemyController[i] != null && enemyController[i].enabled)
                enemyController[i].ai.GetAlarm(target);
        }
    }

    public void BroadcastCoordinates(Transform target, Transform from)
    {
        // The first caller becomes the broadcaster and is replaced once its EnemyController is
        // disabled.
        if (broadcaster == null || !broadcaster.GetComponent<EnemyController>().enabled)
            broadcaster = from;

        // While another enemy holds the broadcaster role, this caller's coordinates are ignored.
        if (broadcaster != from)
            return;

        for (int i = 0; i < enemyController.Count; i++)
        {
            // The sender is skipped, since it already knows the target.
            if (enemyController[i] != null && enemyController[i].enabled && enemyController[i].transform != from)
                enemyController[i].ai.GetCoordinates(target);
        }
    }

    /// <summary>
    /// Only the current broadcaster can free the role.
    /// </summary>
    public void Broadcaster(Transform from)
    {
        if (broadcaster == from)
            broadcaster = null;
    }

    public static void SeePlayer()
    {
        if (seePlayer)
            return;

        seePlayer = true;
        Analytics.CustomEvent("Level: Player seen", new Dictionary<string, object>());
    }
}
