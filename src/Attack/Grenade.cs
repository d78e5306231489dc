/*
 * Flies a thrown grenade on an arc from its spawn point to the point marked by the player's
 * trajectory, then explodes and destroys itself. _Start must run first: it fixes the target and
 * starts the flight, and until then Update does nothing.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
    [SerializeField] private float timeFly = 1f;

    float radius;
    float power;
    Vector3 start;
    Vector3 target;
    float timer;
    bool fly;

    public void _Start(int type, float _radius, float _power)
    {
        radius = _radius;
        power = _power;
        start = transform.position;
        // Without a trajectory the target is the start, so the grenade lands where it was spawned.
        target = PlayerController.instance.trajectory != null ? PlayerController.instance.trajectory.transform.position : start;
        timer = 0;
        fly = true;
    }

    void Update()
    {
        if (!fly)
            return;

        timer += Time.deltaTime;
        float t = Mathf.Clamp(timer / timeFly, 0, 1);
        // The peak sits a quarter of the distance above the straight line; 4t(1-t) is 0 at both
        // ends and 1 at t = 0.5. Example: an 8 m throw peaks 2 m up. Trajectory.Draw uses the same
        // arc shape.
        float height = Vector3.Distance(start, target) * 0.25f;
        transform.position = Vector3.Lerp(start, target, t) + Vector3.up * height * 4 * t * (1 - t);

        if (t >= 1)
        {
            fly = false;
            Explode();
            Destroy(gameObject);
        }
    }

    void Explode()
    {
        // A radius of zero or less only spawns a sound wave at the landing point and hurts no one.
        if (radius <= 0)
        {
            GameObject wave = RuntimeResources.Load("Grenade/SoundWave");
            if (wave != null)
                Instantiate(wave, target, Quaternion.Euler(90, 0, 0));
            return;
        }

        // Every enabled enemy inside the radius on the player's targetMask is killed and pushed
        // away from the blast centre with the grenade's power.
        Collider[] _col = Physics.OverlapSphere(target, radius, PlayerController.instance.targetMask);
        for (int i = 0; i < _col.Length; i++)
        {
            EnemyController enemy = _col[i].GetComponent<EnemyController>();
            if (enemy != null && enemy.enabled)
            {
                enemy.GetComponent<EnemyAnimator>().DeadBack();

                RagdollManager ragdoll = enemy.GetComponent<RagdollManager>();
                if (ragdoll != null)
                    ragdoll.AddForce((enemy.transform.position - target).normalized * power);
            }
        }
    }
}
