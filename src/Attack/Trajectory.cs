/*
 * Shows where a grenade will land: a point at a set distance in front of the player, a drawn arc
 * to it and an optional radius marker. TrajectoryGrenade opens or closes it, and while it is open
 * Update re-aims and redraws each frame. SetTarget freezes the point, and ThrowGrenade asks the
 * player to throw and then closes. The object itself is moved onto the point, and Grenade reads
 * that position as its landing point.
 */
using UnityEngine;

public class Trajectory : MonoBehaviour
{
    [SerializeField] private LineRenderer line;
    [SerializeField] private GameObject radiusObj;
    [SerializeField] private int countPoints = 20;

    bool open;
    bool fixedTarget;
    float lenght;
    Vector3 target;

    void Awake()
    {
        if (line == null)
            line = GetComponent<LineRenderer>();
        line.positionCount = 0;
    }

    void Update()
    {
        if (!open)
            return;

        Aim();
        Draw();
    }

    public void TrajectoryGrenade(bool _open, int type, float radius, float _lenght)
    {
        open = _open;
        // Reopening clears any target frozen by SetTarget.
        fixedTarget = false;
        lenght = _lenght;

        if (radiusObj != null)
        {
            radiusObj.SetActive(_open && radius > 0);
            // The marker is scaled to the diameter: a radius of 3 gives 6 on x and z, with y kept.
            radiusObj.transform.localScale = new Vector3(radius * 2, radiusObj.transform.localScale.y, radius * 2);
        }

        if (open)
        {
            Aim();
            Draw();
        }
        else
        {
            line.positionCount = 0;
        }
    }

    public void SetTarget()
    {
        Aim();
        fixedTarget = true;
    }

    public void ThrowGrenade()
    {
        PlayerController.instance.ThrowFromGun();
        TrajectoryGrenade(false, 0, 0, lenght);
    }

    void Aim()
    {
        if (!fixedTarget)
        {
            Transform player = PlayerController.instance.myTransform;
            // Example: a lenght of 10 puts the target 10 units straight ahead of the player.
            target = player.position + player.forward * lenght;
        }
        transform.position = target;
    }

    void Draw()
    {
        Vector3 start = PlayerController.instance.myTransform.position + Vector3.up;
        float height = Vector3.Distance(start, target) * 0.25f;

        line.positionCount = countPoints;
        for (int i = 0; i < countPoints; i++)
        {
            // t runs from 0 to 1 inclusive; with 20 points it steps by 1/19.
            float t = (float)i / (countPoints - 1);
            line.SetPosition(i, Vector3.Lerp(start, target, t) + Vector3.up * height * 4 * t * (1 - t));
        }
    }
}
