/*
 * Draws a floor plan of rooms whose state comes from saved "Room_N" integers, where index N in the
 * room array matches the key suffix. Set paints owned rooms white and the rest a closed colour. It
 * then runs the unlock graph chosen by planType, which recolours each room that can be opened next
 * and stores that room's index in its ButtonRoom component. RoomActive outlines one room,
 * SetAttack and SetActive toggle image visibility, and CheckRoom applies four of the same graphs
 * by scene name to say whether a given room may be opened now.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlanBase: MonoBehaviour
{
    /// <summary>
    /// Each entry's index is the N of its "Room_N" save key and the number written to its
    /// ButtonRoom. The Type methods use fixed indexes up to 9, so the array needs at least ten
    /// entries whenever those branches run. Every img GameObject must also carry ButtonRoom and
    /// Outline components, because the code calls GetComponent on them with no null check.
    /// </summary>
    public RoomData[] room;

    [System.Serializable]
    public class RoomData
    {
        public Image img;
        public Text limitRoom;
    }

    /// <summary>
    /// Chooses which unlock graph Set applies. It is serialized, so it is set per object in the
    /// inspector.
    /// </summary>
    [SerializeField] PlanBaseType planType;

    /// <summary>
    /// Six room layouts, each handled by one Type_N method. CheckRoom has scene-name cases matching
    /// only the first four.
    /// </summary>
    enum PlanBaseType
    {
        Base_0,
        Base_1,
        Base_2,
        Base_3,
        Base_4,
        Base_5,
    }

    /// <summary>
    /// Shows or hides each room image from a JSON array with one element per room. The array needs
    /// at least room.Length elements. Only img.enabled changes, so colours, outlines and saved
    /// state are left alone.
    /// </summary>
    public void SetAttack(LitJson.JsonData roomOpen)
    {
        for (int a = 0; a < room.Length; a++)
        {
            // An element whose text form is "1" shows the image; any other text, such as "0",
            // hides it.
            room[a].img.enabled = roomOpen[a].ToString() == "1";
        }
    }

    /// <summary>
    /// Toggles one image with no bounds check, so _room must be a valid index into room.
    /// </summary>
    public void SetActive(int _room, bool open)
    {
        room[_room].img.enabled = open;
    }

    /// <summary>
    /// Rebuilds the plan's look from saved data. The base colour loop has to run before the Type
    /// call, because the Type method overwrites closeColor with roomOpenColor on rooms that can be
    /// opened next.
    /// </summary>
    public void Set(Color closeColor, Color roomOpenColor)
    {
        for (int a = 0; a < room.Length; a++)
        {
            // Only a saved value of exactly 1 gives white. Any other value gets closeColor here,
            // and the Type method may then overwrite it.
            room[a].img.color = PlayerSave.GetInt("Room_" + a) == 1 ? Color.white : closeColor;
        }

        // These ifs are independent, but planType holds one value, so exactly one Type method
        // runs.
        if (planType == PlanBaseType.Base_0)
        {
            Type_0(roomOpenColor);
        }

        if (planType == PlanBaseType.Base_1)
        {
            Type_1(roomOpenColor);
        }

        if (planType == PlanBaseType.Base_2)
        {
            Type_2(roomOpenColor);
        }

        if (planType == PlanBaseType.Base_3)
        {
            Type_3(roomOpenColor);
        }

        if (planType == PlanBaseType.Base_4)
        {
            Type_4(roomOpenColor);
        }

        if (planType == PlanBaseType.Base_5)
        {
            Type_5(roomOpenColor);
        }
    }

    /// <summary>
    /// Outlines at most one room. Every outline is cleared first so the earlier highlight never
    /// lingers.
    /// </summary>
    public void RoomActive(int value)
    {
        for (int a = 0; a < room.Length; a++)
        {
            room[a].img.gameObject.GetComponent<Outline>().enabled = false;
        }

        // -1 means highlight nothing, the same value the Type methods give rooms no rule opens.
        // Any other value must be a valid index.
        if (value != -1)
        {
            room[value].img.gameObject.GetComponent<Outline>().enabled = true;
        }
    }

    #region Base 
    //BASE 0
    void Type_0(Color colorOpen)
    {
        // Each Type method starts by setting every ButtonRoom number to -1 and every outline off.
        // This stops a room from staying selectable after its save state changes between calls.
        // Colours are not reset here because Set's first loop already did that.
        for (int a = 0; a < room.Length; a++)
        {
            room[a].img.gameObject.GetComponent<ButtonRoom>().number = -1;
            room[a].img.gameObject.GetComponent<Outline>().enabled = false;
        }

        // Rule pattern for every layout: a room becomes openable when a neighbour's key is 1 and
        // its own key is 0. It then gets colorOpen and its own index as number. Example: Room_0=1,
        // Room_2=1, all others 0. Rooms 1, 3, 6 and 7 open; 2 stays white, and the rest keep
        // closeColor with number -1.
        if (PlayerSave.GetInt("Room_0") == 1)
        {
            if (PlayerSave.GetInt("Room_1") == 0)
            {
                room[1].img.color = colorOpen;
                room[1].img.gameObject.GetComponent<ButtonRoom>().number = 1;
            }

            if (PlayerSave.GetInt("Room_2") == 0)
            {
                room[2].img.color = colorOpen;
                room[2].img.gameObject.GetComponent<ButtonRoom>().number = 2;
            }
        }

        // The rule blocks are independent, not else-if. A room reachable by more than one rule
        // just gets the same colour and number again.
        if (PlayerSave.GetInt("Room_2") == 1)
        {
            if (PlayerSave.GetInt("Room_3") == 0)
            {
                room[3].img.color = colorOpen;
                room[3].img.gameObject.GetComponent<ButtonRoom>().number = 3;
            }

            if (PlayerSave.GetInt("Room_6") == 0)
            {
                room[6].img.color = colorOpen;
                room[6].img.gameObject.GetComponent<ButtonRoom>().number = 6;
            }

            if (PlayerSave.GetInt("Room_7") == 0)
            {
                room[7].img.color = colorOpen;
                room[7].img.gameObject.GetComponent<ButtonRoom>().number = 7;
            }
        }

        if (PlayerSave.GetInt("Room_3") == 1)
        {
            if (PlayerSave.GetInt("Room_4") == 0)
            {
                room[4].img.color = colorOpen;
                room[4].img.gameObject.GetComponent<ButtonRoom>().number = 4;
            }

            if (PlayerSave.GetInt("Room_5") == 0)
            {
                room[5].img.color = colorOpen;
                room[5].img.gameObject.GetComponent<ButtonRoom>().number = 5;
            }
        }

        // Rooms 7, 8 and 9 form a chain, so each one opens only after the one before it is owned.
        // Example: Room_7=1, Room_8=0 opens room 8 but not 9.
        if (PlayerSave.GetInt("Room_7") == 1 && PlayerSave.GetInt("Room_8") == 0)
        {
            room[8].img.color = colorOpen;
            room[8].img.gameObject.GetComponent<ButtonRoom>().number = 8;
        }

        if (PlayerSave.GetInt("Room_8") == 1 && PlayerSave.GetInt("Room_9") == 0)
        {
            room[9].img.color = colorOpen;
            room[9].img.gameObject.GetComponent<ButtonRoom>().number = 9;
        }
    }

    //BASE 1
    void Type_1(Color colorOpen)
    {
        // Layout 1 graph: 0 opens 1, 2 and 5; 2 opens 3 and 4; 1 opens 6 and 7; 7 opens 8 and 9.
        for (int a = 0; a < room.Length; a++)
        {
            room[a].img.gameObject.GetComponent<ButtonRoom>().number = -1;
            room[a].img.gameObject.GetComponent<Outline>().enabled = false;
        }

        if (PlayerSave.GetInt("Room_0") == 1)
        {
            if (PlayerSave.GetInt("Room_1") == 0)
            {
                room[1].img.color = colorOpen;
                room[1].img.gameObject.GetComponent<ButtonRoom>().number = 1;
            }

            if (PlayerSave.GetInt("Room_2") == 0)
            {
                room[2].img.color = colorOpen;
                room[2].img.gameObject.GetComponent<ButtonRoom>().number = 2;
            }

            if (PlayerSave.GetInt("Room_5") == 0)
            {
                room[5].img.color = colorOpen;
                room[5].img.gameObject.GetComponent<ButtonRoom>().number = 5;
            }
        }

        if (PlayerSave.GetInt("Room_2") == 1)
        {
            if (PlayerSave.GetInt("Room_3") == 0)
            {
                room[3].img.color = colorOpen;
                room[3].img.gameObject.GetComponent<ButtonRoom>().number = 3;
            }

            if (PlayerSave.GetInt("Room_4") == 0)
            {
                room[4].img.color = colorOpen;
                room[4].img.gameObject.GetComponent<ButtonRoom>().number = 4;
            }
        }

        // In this layout rooms 6 and 7 hang off room 1, not room 2 as in layout 0.
        if (PlayerSave.GetInt("Room_1") == 1)
        {
            if (PlayerSave.GetInt("Room_6") == 0)
            {
                room[6].img.color = colorOpen;
                room[6].img.gameObject.GetComponent<ButtonRoom>().number = 6;
            }

            if (PlayerSave.GetInt("Room_7") == 0)
            {
                room[7].img.color = colorOpen;
                room[7].img.gameObject.GetComponent<ButtonRoom>().number = 7;
            }
        }

        // Here both 8 and 9 open directly from 7, so owning 8 is not needed for 9.
        if (PlayerSave.GetInt("Room_7") == 1)
        {
            if (PlayerSave.GetInt("Room_8") == 0)
            {
                room[8].img.color = colorOpen;
                room[8].img.gameObject.GetComponent<ButtonRoom>().number = 8;
            }

            if (PlayerSave.GetInt("Room_9") == 0)
            {
                room[9].img.color = colorOpen;
                room[9].img.gameObject.GetComponent<ButtonRoom>().number = 9;
            }
        }
    }

    //BASE 2
    void Type_2(Color colorOpen)
    {
        // Layout 2 graph: 0 opens 1 through 4; 2 opens 5 and 7; then 5 leads to 6, and 7 leads to
        // 8 and then 9.
        for (int a = 0; a < room.Length; a++)
        {
            room[a].img.gameObject.GetComponent<ButtonRoom>().number = -1;
            room[a].img.gameObject.GetComponent<Outline>().enabled = false;
        }

        if (PlayerSave.GetInt("Room_0") == 1)
        {
            if (PlayerSave.GetInt("Room_1") == 0)
            {
                room[1].img.color = colorOpen;
                room[1].img.gameObject.GetComponent<ButtonRoom>().number = 1;
            }

            if (PlayerSave.GetInt("Room_2") == 0)
            {
                room[2].img.color = colorOpen;
                room[2].img.gameObject.GetComponent<ButtonRoom>().number = 2;
            }

            if (PlayerSave.GetInt("Room_3") == 0)
            {
                room[3].img.color = colorOpen;
                room[3].img.gameObject.GetComponent<ButtonRoom>().number = 3;
            }

            if (PlayerSave.GetInt("Room_4") == 0)
            {
                room[4].img.color = colorOpen;
                room[4].img.gameObject.GetComponent<ButtonRoom>().number = 4;
            }
        }

        if (PlayerSave.GetInt("Room_2") == 1)
        {
            if (PlayerSave.GetInt("Room_5") == 0)
            {
                room[5].img.color = colorOpen;
                room[5].img.gameObject.GetComponent<ButtonRoom>().number = 5;
            }

            if (PlayerSave.GetInt("Room_7") == 0)
            {
                room[7].img.color = colorOpen;
                room[7].img.gameObject.GetComponent<ButtonRoom>().number = 7;
            }
        }

        // Single-parent rules are written as one combined condition; the effect is the same as the
        // nested form.
        if (PlayerSave.GetInt("Room_5") == 1 && PlayerSave.GetInt("Room_6") == 0)
        {
            room[6].img.color = colorOpen;
            room[6].img.gameObject.GetComponent<ButtonRoom>().number = 6;
        }

        if (PlayerSave.GetInt("Room_7") == 1 && PlayerSave.GetInt("Room_8") == 0)
        {
            room[8].img.color = colorOpen;
            room[8].img.gameObject.GetComponent<ButtonRoom>().number = 8;
        }

        if (PlayerSave.GetInt("Room_8") == 1 && PlayerSave.GetInt("Room_9") == 0)
        {
            room[9].img.color = colorOpen;
            room[9].img.gameObject.GetComponent<ButtonRoom>().number = 9;
        }
    }

    //BASE 3
    void Type_3(Color colorOpen)
    {
        // Layout 3 graph: 0 opens 1 through 4; 1 opens 9; 3 opens 5; 5 opens 6, 7 and 8.
        for (int a = 0; a < room.Length; a++)
        {
            room[a].img.gameObject.GetComponent<ButtonRoom>().number = -1;
            room[a].img.gameObject.GetComponent<Outline>().enabled = false;
        }

        if (PlayerSave.GetInt("Room_0") == 1)
        {
            if (PlayerSave.GetInt("Room_1") == 0)
            {
                room[1].img.color = colorOpen;
                room[1].img.gameObject.GetComponent<ButtonRoom>().number = 1;
            }

            if (PlayerSave.GetInt("Room_2") == 0)
            {
                room[2].img.color = colorOpen;
                room[2].img.gameObject.GetComponent<ButtonRoom>().number = 2;
            }

            if (PlayerSave.GetInt("Room_3") == 0)
            {
                room[3].img.color = colorOpen;
                room[3].img.gameObject.GetComponent<ButtonRoom>().number = 3;
            }

            if (PlayerSave.GetInt("Room_4") == 0)
            {
                room[4].img.color = colorOpen;
                room[4].img.gameObject.GetComponent<ButtonRoom>().number = 4;
            }
        }

        // Room 9 opens straight from room 1 here, with no chain through 7 and 8.
        if (PlayerSave.GetInt("Room_1") == 1 && PlayerSave.GetInt("Room_9") == 0)
        {
            room[9].img.color = colorOpen;
            room[9].img.gameObject.GetComponent<ButtonRoom>().number = 9;
        }

        if (PlayerSave.GetInt("Room_3") == 1 && PlayerSave.GetInt("Room_5") == 0)
        {
            room[5].img.color = colorOpen;
            room[5].img.gameObject.GetComponent<ButtonRoom>().number = 5;
        }

        // Room 5 is the hub for the last three rooms. Owning 3 alone opens 5, and 6 to 8 wait
        // until 5 is owned.
        if (PlayerSave.GetInt("Room_5") == 1)
        {
            if (PlayerSave.GetInt("Room_6") == 0)
            {
                room[6].img.color = colorOpen;
                room[6].img.gameObject.GetComponent<ButtonRoom>().number = 6;
            }

            if (PlayerSave.GetInt("Room_7") == 0)
            {
                room[7].img.color = colorOpen;
                room[7].img.gameObject.GetComponent<ButtonRoom>().number = 7;
            }

            if (PlayerSave.GetInt("Room_8") == 0)
            {
                room[8].img.color = colorOpen;
                room[8].img.gameObject.GetComponent<ButtonRoom>().number = 8;
            }
        }
    }

    //BASE 4
    void Type_4(Color colorOpen)
    {
        // Layout 4 graph: 0 opens 1, 2 and 4; 1 opens 3; 2 starts a chain 5, 6, 7, 8, 9 where each
        // link needs the one before it.
        for (int a = 0; a < room.Length; a++)
        {
            room[a].img.gameObject.GetComponent<ButtonRoom>().number = -1;
            room[a].img.gameObject.GetComponent<Outline>().enabled = false;
        }

        if (PlayerSave.GetInt("Room_0") == 1)
        {
            if (PlayerSave.GetInt("Room_1") == 0)
            {
                room[1].img.color = colorOpen;
                room[1].img.gameObject.GetComponent<ButtonRoom>().number = 1;
            }

            if (PlayerSave.GetInt("Room_2") == 0)
            {
                room[2].img.color = colorOpen;
                room[2].img.gameObject.GetComponent<ButtonRoom>().number = 2;
            }

            if (PlayerSave.GetInt("Room_4") == 0)
            {
                room[4].img.color = colorOpen;
                room[4].img.gameObject.GetComponent<ButtonRoom>().number = 4;
            }
        }

        if (PlayerSave.GetInt("Room_1") == 1 && PlayerSave.GetInt("Room_3") == 0)
        {
            room[3].img.color = colorOpen;
            room[3].img.gameObject.GetComponent<ButtonRoom>().number = 3;
        }

        if (PlayerSave.GetInt("Room_2") == 1 && PlayerSave.GetInt("Room_5") == 0)
        {
            room[5].img.color = colorOpen;
            room[5].img.gameObject.GetComponent<ButtonRoom>().number = 5;
        }

        // Example: Room_5=1, Room_6=0 opens 6. Room_7 cannot open until 6 is saved as 1, even if 5
        // is owned.
        if (PlayerSave.GetInt("Room_5") == 1 && PlayerSave.GetInt("Room_6") == 0)
        {
            room[6].img.color = colorOpen;
            room[6].img.gameObject.GetComponent<ButtonRoom>().number = 6;
        }

        if (PlayerSave.GetInt("Room_6") == 1 && PlayerSave.GetInt("Room_7") == 0)
        {
            room[7].img.color = colorOpen;
            room[7].img.gameObject.GetComponent<ButtonRoom>().number = 7;
        }

        if (PlayerSave.GetInt("Room_7") == 1 && PlayerSave.GetInt("Room_8") == 0)
        {
            room[8].img.color = colorOpen;
            room[8].img.gameObject.GetComponent<ButtonRoom>().number = 8;
        }

        if (PlayerSave.GetInt("Room_8") == 1 && PlayerSave.GetInt("Room_9") == 0)
        {
            room[9].img.color = colorOpen;
            room[9].img.gameObject.GetComponent<ButtonRoom>().number = 9;
        }
    }

    //BASE 5
    void Type_5(Color colorOpen)
    {
        // Layout 5 graph: 0 opens 1 and 2; 3 needs both 1 and 2; 3 opens 4; 2 opens 5 and 9; 1
        // opens 6, then 6 opens 7; 8 needs both 7 and 9.
        for (int a = 0; a < room.Length; a++)
        {
            room[a].img.gameObject.GetComponent<ButtonRoom>().number = -1;
            room[a].img.gameObject.GetComponent<Outline>().enabled = false;
        }

        if (PlayerSave.GetInt("Room_0") == 1)
        {
            if (PlayerSave.GetInt("Room_1") == 0)
            {
                room[1].img.color = colorOpen;
                room[1].img.gameObject.GetComponent<ButtonRoom>().number = 1;
            }

            if (PlayerSave.GetInt("Room_2") == 0)
            {
                room[2].img.color = colorOpen;
                room[2].img.gameObject.GetComponent<ButtonRoom>().number = 2;
            }
        }

        // Two prerequisites. With Room_1=1 and Room_2=0, room 3 stays closed even though one
        // neighbour is owned.
        if (PlayerSave.GetInt("Room_1") == 1 && PlayerSave.GetInt("Room_2") == 1 && PlayerSave.GetInt("Room_3") == 0)
        {
            room[3].img.color = colorOpen;
            room[3].img.gameObject.GetComponent<ButtonRoom>().number = 3;
        }

        if (PlayerSave.GetInt("Room_3") == 1 && PlayerSave.GetInt("Room_4") == 0)
        {
            room[4].img.color = colorOpen;
            room[4].img.gameObject.GetComponent<ButtonRoom>().number = 4;
        }

        if (PlayerSave.GetInt("Room_2") == 1)
        {
            if (PlayerSave.GetInt("Room_5") == 0)
            {
                room[5].img.color = colorOpen;
                room[5].img.gameObject.GetComponent<ButtonRoom>().number = 5;
            }

            // Room 9 opens from room 2 in this layout, not from the end of a chain.
            if (PlayerSave.GetInt("Room_9") == 0)
            {
                room[9].img.color = colorOpen;
                room[9].img.gameObject.GetComponent<ButtonRoom>().number = 9;
            }
        }

        if (PlayerSave.GetInt("Room_1") == 1 && PlayerSave.GetInt("Room_6") == 0)
        {
            room[6].img.color = colorOpen;
            room[6].img.gameObject.GetComponent<ButtonRoom>().number = 6;
        }

        if (PlayerSave.GetInt("Room_6") == 1 && PlayerSave.GetInt("Room_7") == 0)
        {
            room[7].img.color = colorOpen;
            room[7].img.gameObject.GetComponent<ButtonRoom>().number = 7;
        }

        // Room 8 is the only room gated on 7 and 9 together. Owning just one of them leaves it
        // closed.
        if (PlayerSave.GetInt("Room_7") == 1 && PlayerSave.GetInt("Room_9") == 1 && PlayerSave.GetInt("Room_8") == 0)
        {
            room[8].img.color = colorOpen;
            room[8].img.gameObject.GetComponent<ButtonRoom>().number = 8;
        }
    }
    #endregion

    /// <summary>
    /// Returns whether roomOpen may be opened now, reading only the saved keys and not the room
    /// array or planType. "Scene_0" to "Scene_3" repeat the graphs of Type_0 to Type_3, so changing
    /// one graph means changing its twin too, or the highlighted rooms and the allowed rooms will
    /// disagree.
    /// </summary>
    public bool CheckRoom(string nameScene, int roomOpen)
    {
        // Starts false and rules can only set it true, so any single matching rule is enough and
        // the rule order does not matter.
        bool canExecute = false;
        // The scene name must match exactly, with ordinary case-sensitive string equality.
        if (nameScene == "Scene_0")
        {
            // Example: Room_0=1, Room_1=0 and roomOpen=1 gives true. With Room_1=1 the same call
            // gives false, because an owned room is never openable.
            if (PlayerSave.GetInt("Room_0") == 1)
            {
                if (PlayerSave.GetInt("Room_1") == 0)
                {
                    if (roomOpen == 1) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_2") == 0)
                {
                    if (roomOpen == 2) canExecute = true;
                }
            }

            if (PlayerSave.GetInt("Room_2") == 1)
            {
                if (PlayerSave.GetInt("Room_3") == 0)
                {
                    if (roomOpen == 3) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_6") == 0)
                {
                    if (roomOpen == 6) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_7") == 0)
                {
                    if (roomOpen == 7) canExecute = true;
                }
            }

            if (PlayerSave.GetInt("Room_3") == 1)
            {
                if (PlayerSave.GetInt("Room_4") == 0)
                {
                    if (roomOpen == 4) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_5") == 0)
                {
                    if (roomOpen == 5) canExecute = true;
                }
            }

            if (PlayerSave.GetInt("Room_7") == 1 && PlayerSave.GetInt("Room_8") == 0)
            {
                if (roomOpen == 8) canExecute = true;
            }

            if (PlayerSave.GetInt("Room_8") == 1 && PlayerSave.GetInt("Room_9") == 0)
            {
                if (roomOpen == 9) canExecute = true;
            }
        }

        // Same rules as Type_1: 0 opens 1, 2 and 5; 2 opens 3 and 4; 1 opens 6 and 7; 7 opens 8
        // and 9.
        if (nameScene == "Scene_1")
        {
            if (PlayerSave.GetInt("Room_0") == 1)
            {
                if (PlayerSave.GetInt("Room_1") == 0)
                {
                    if (roomOpen == 1) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_2") == 0)
                {
                    if (roomOpen == 2) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_5") == 0)
                {
                    if (roomOpen == 5) canExecute = true;
                }
            }

            if (PlayerSave.GetInt("Room_2") == 1)
            {
                if (PlayerSave.GetInt("Room_3") == 0)
                {
                    if (roomOpen == 3) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_4") == 0)
                {
                    if (roomOpen == 4) canExecute = true;
                }
            }

            if (PlayerSave.GetInt("Room_1") == 1)
            {
                if (PlayerSave.GetInt("Room_6") == 0)
                {
                    if (roomOpen == 6) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_7") == 0)
                {
                    if (roomOpen == 7) canExecute = true;
                }
            }

            if (PlayerSave.GetInt("Room_7") == 1)
            {
                if (PlayerSave.GetInt("Room_8") == 0)
                {
                    if (roomOpen == 8) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_9") == 0)
                {
                    if (roomOpen == 9) canExecute = true;
                }
            }
        }

        // Same rules as Type_2, including the 5 to 6 link and the 7, 8, 9 chain.
        if (nameScene == "Scene_2")
        {
            if (PlayerSave.GetInt("Room_0") == 1)
            {
                if (PlayerSave.GetInt("Room_1") == 0)
                {
                    if (roomOpen == 1) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_2") == 0)
                {
                    if (roomOpen == 2) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_3") == 0)
                {
                    if (roomOpen == 3) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_4") == 0)
                {
                    if (roomOpen == 4) canExecute = true;
                }
            }

            if (PlayerSave.GetInt("Room_2") == 1)
            {
                if (PlayerSave.GetInt("Room_5") == 0)
                {
                    if (roomOpen == 5) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_7") == 0)
                {
                    if (roomOpen == 7) canExecute = true;
                }
            }

            if (PlayerSave.GetInt("Room_5") == 1 && PlayerSave.GetInt("Room_6") == 0)
            {
                if (roomOpen == 6) canExecute = true;
            }

            if (PlayerSave.GetInt("Room_7") == 1 && PlayerSave.GetInt("Room_8") == 0)
            {
                if (roomOpen == 8) canExecute = true;
            }

            if (PlayerSave.GetInt("Room_8") == 1 && PlayerSave.GetInt("Room_9") == 0)
            {
                if (roomOpen == 9) canExecute = true;
            }
        }

        // Same rules as Type_3, where 9 hangs off room 1 and room 5 opens 6, 7 and 8.
        if (nameScene == "Scene_3")
        {
            if (PlayerSave.GetInt("Room_0") == 1)
            {
                if (PlayerSave.GetInt("Room_1") == 0)
                {
                    if (roomOpen == 1) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_2") == 0)
                {
                    if (roomOpen == 2) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_3") == 0)
                {
                    if (roomOpen == 3) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_4") == 0)
                {
                    if (roomOpen == 4) canExecute = true;
                }
            }

            if (PlayerSave.GetInt("Room_1") == 1 && PlayerSave.GetInt("Room_9") == 0)
            {
                if (roomOpen == 9) canExecute = true;
            }

            if (PlayerSave.GetInt("Room_3") == 1 && PlayerSave.GetInt("Room_5") == 0)
            {
                if (roomOpen == 5) canExecute = true;
            }

            if (PlayerSave.GetInt("Room_5") == 1)
            {
                if (PlayerSave.GetInt("Room_6") == 0)
                {
                    if (roomOpen == 6) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_7") == 0)
                {
                    if (roomOpen == 7) canExecute = true;
                }

                if (PlayerSave.GetInt("Room_8") == 0)
                {
                    if (roomOpen == 8) canExecute = true;
                }
            }
        }

        // Any other scene name returns false. roomOpen 0 also always returns false, since no rule
        // in any branch opens room 0.
        return canExecute;
    }
}
