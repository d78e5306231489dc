using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Room editor: the base plan with each room's gun count and the room opening timer.
/// </summary>
public class BaseEditor : MonoBehaviour
{
    public static BaseEditor instance;

    [SerializeField]
    private PlanBase planBase;

    [SerializeField]
    private Color closeColor;

    [SerializeField]
    private Color roomOpenColor;

    /// <summary>
    /// 0 opens a room, 1 waits for the room being opened.
    /// </summary>
    [SerializeField]
    private GameObject[] buttons;

    [SerializeField]
    private Text textTimer;

    void Awake()
    {
        instance = this;
    }

    public void CheckRoom()
    {
        planBase.Set(closeColor, roomOpenColor);
        MaxRoom[] rooms = ControlGame.instance.baseObject.listMaxRoom;
        for (int i = 0; i < planBase.room.Length && i < rooms.Length; i++)
        {
            if (rooms[i] != null)
            {
                planBase.room[i].limitRoom.text = rooms[i].Check() + " / " + rooms[i].maxRoom;
            }
        }
    }

    public void ActiveButton(int value, int minutes)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(i == value);
        }
        textTimer.text = (minutes / 60) + ":" + (minutes % 60).ToString("00");
    }
}
