using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The on-screen stick of the attack screen. The stick's offset from the circle's centre, divided
/// by radius and limited to 1, is the input.
/// </summary>
public class Joystik : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public static Joystik instance;

    public Image bgCircle;

    [SerializeField]
    private Image stick;

    [SerializeField]
    private float radius = 100f;

    private Vector2 input;

    void Awake()
    {
        instance = this;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 center = bgCircle.transform.position;
        input = (eventData.position - new Vector2(center.x, center.y)) / radius;
        if (input.magnitude > 1)
        {
            input = input.normalized;
        }
        stick.transform.localPosition = new Vector3(input.x * radius, input.y * radius, 0);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
        stick.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The stick on the ground plane (x, 0, y). With local false it is turned by the main camera's
    /// yaw, so pushing up moves away from the camera.
    /// </summary>
    public static Vector3 InputJoystik(bool local)
    {
        if (instance == null)
        {
            return Vector3.zero;
        }

        Vector3 direction = new Vector3(instance.input.x, 0, instance.input.y);
        if (local || Camera.main == null)
        {
            return direction;
        }
        return Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0) * direction;
    }

    /// <summary>
    /// Length of the stick's input (0 to 1) times scale.
    /// </summary>
    public static float Speed(bool local, int scale)
    {
        return InputJoystik(local).magnitude * scale;
    }
}
