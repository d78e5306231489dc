using UnityEngine;

public class EnemyTriggerAction : MonoBehaviour
{
    public AI ai;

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
        if (enemy != null && !enemy.enabled && enemy.ai != ai)
            ai._OnEnter(enemy.transform, true);
    }

    void OnTriggerExit(Collider other)
    {
        Transform target = Target(other);
        if (target != null)
            ai._OnExit(target);

        EnemyController enemy = other.GetComponent<EnemyController>();
        if (enemy != null)
            ai._OnExit(enemy.transform, true);
    }

    Transform Target(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && PlayerController.instance != null)
            return PlayerController.instance.myTransform;
        if (other.gameObject.CompareTag("Drone") && DroneController.instance != null)
            return DroneController.instance.myTransform;
        return null;
    }
}
