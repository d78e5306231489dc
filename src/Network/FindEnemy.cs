using System.Collections;
using UnityEngine;
using LitJson;

public class FindEnemy : MonoBehaviour
{
    public static FindEnemy instance;

    [SerializeField] GameObject panel;

    public bool takeRevenge;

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

        if (!takeRevenge)
            GetDataPlayer();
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

            if (id != string.Empty)
                ProfileBase.LoadData(id);
            else
                Debug.Log("Find enemy: no player found");
        }
    }
}
