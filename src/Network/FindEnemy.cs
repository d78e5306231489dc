/*
 * Finds an opponent. Opening the find panel posts the player's ID and level to the server, unless
 * takeRevenge is set. A reply with an id starts ProfileBase loading that player and stores the
 * scene number. Attack then opens Scene_ plus that number once ProfileBase has an enemy ID and has
 * finished loading.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class FindEnemy : MonoBehaviour
{
    public static FindEnemy instance;

    [SerializeField] GameObject panel;

    public bool takeRevenge;

    /// <summary>
    /// Holds the scene number from the last reply and is reset to 0 on each open, so Attack opens
    /// Scene_0 when no reply has set it.
    /// </summary>
    string scene = "0";

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        takeRevenge = false;
        panel.SetActive(false);
    }

    public bool Active()
    {
        return panel.activeSelf;
    }

    public void OpenPanelFind()
    {
        panel.SetActive(true);
        scene = "0";

        if (!takeRevenge)
            GetDataPlayer();
    }

    /// <summary>
    /// The attack button: once the chosen player's base is downloaded, the attack opens on the scene of that base.
    /// </summary>
    public void Attack()
    {
        if (ProfileBase.idEnemy != string.Empty && !ProfileBase.load)
        {
            MainMenu.instance.StartScene("Scene_" + scene, ControlGame.TypeGame.Game);
        }
    }

    public void GetDataPlayer()
    {
        StartCoroutine(_GetDataPlayer());
    }

    IEnumerator _GetDataPlayer()
    {
        WWWForm form = new WWWForm();
        form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));
        form.AddField("Level", PlayerSave.GetInt("LevelPlayer").ToString());

        WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Find/getEnemy.php?", form);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("There was an error find enemy: " + www.error);
        }
        else
        {
            JsonData jd = JsonMapper.ToObject(www.text);
            string id = jd["id"].ToString();

            // An empty id means no opponent was found; scene keeps its value and no profile load
            // starts.
            if (id != string.Empty)
            {
                scene = jd["scene"].ToString();
                ProfileBase.LoadData(id);
            }
            else
                Debug.Log("Find enemy: no player found");
        }
    }
}
