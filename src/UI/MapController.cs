using UnityEngine;

/// <summary>
/// Map of the attacked base; each room is shown only when it is open.
/// </summary>
public class MapController : MonoBehaviour
{
    public static MapController instance;

    [SerializeField]
    private GameObject[] rooms;

    void Awake()
    {
        instance = this;
    }

    public void SetActiveRooms(int room, bool open)
    {
        if (room < rooms.Length)
        {
            rooms[room].SetActive(open);
        }
    }
}
