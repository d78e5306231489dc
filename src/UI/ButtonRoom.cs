using UnityEngine;

/// <summary>
/// A room on the base plan; number is the room its button opens, -1 when the room is not offered.
/// </summary>
public class ButtonRoom : MonoBehaviour
{
    [HideInInspector]
    public int number = -1;
}
