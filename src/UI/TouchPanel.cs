using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The screen area that turns and pans the camera. One finger gives the drag of this frame, two
/// fingers the turn between them in degrees. Both are cleared at the end of the frame.
/// </summary>
public class TouchPanel : MonoBehaviour, IDragHandler
{
    private static Vector2 deltaMove;

    private static float deltaRotation;

    public void OnDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
        {
            Touch first = Input.touches[0];
            Touch second = Input.touches[1];
            Vector2 now = second.position - first.position;
            Vector2 before = (second.position - second.deltaPosition) - (first.position - first.deltaPosition);
            deltaRotation = Mathf.DeltaAngle(Mathf.Atan2(before.y, before.x) * Mathf.Rad2Deg, Mathf.Atan2(now.y, now.x) * Mathf.Rad2Deg);
        }
        else
        {
            deltaMove += eventData.delta;
        }
    }

    void LateUpdate()
    {
        deltaMove = Vector2.zero;
        deltaRotation = 0;
    }

    public static Vector2 DeltaMove()
    {
        return deltaMove;
    }

    public static float DeltaRotation()
    {
        return deltaRotation;
    }
}
