/*
 * Drives the alliance panels. OpenAlliance toggles the main panel and, if the player has an
 * alliance, opens its details. MoreAlliance shows the details panel at once with the given name
 * and a blank count, then fetches the name, player count and icon from the server and overwrites
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using NetworkAsync.Profile;

namespace NetworkAsync.Alliance
{
    public class AllianceControll : MonoBehaviour
    {
        public static AllianceControll instance;

        [SerializeField] Text nameAlliance;
        [SerializeField] Text countPlayer;
        [SerializeField] Image iconAlliance;

        void Awake()
        {
            instance = this;
        }

        public void OpenAlliance(bool open)
        {
            AllianceUI.instatnce.panelAlliance.SetActive(open);

            // With AllianceID empty, only the main panel opens and no request is sent.
            if (open && Alliance.AllianceID != string.Empty)
            {
                MoreAlliance(Alliance.AllianceID);
            }
        }

        public void MoreAlliance(string id, string name = "")
        {
            AllianceUI.instatnce.panelMoreAlliance.SetActive(true);
            nameAlliance.text = name;
            countPlayer.text = string.Empty;

            // Each call starts its own request, so quick repeated calls can finish out of order,
            // and the last reply to arrive fills the panel.
            StartCoroutine(_MoreAlliance(id));
        }

        IEnumerator _MoreAlliance(string id)
        {
            WWWForm form = new WWWForm();
            form.AddField("idAlliance", id);

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Alliance/getMoreAlliance.php?", form);
            yield return www;

            // On failure the panel keeps the passed name and blank count, and the icon stays as it
            // was.
            if (www.error != null)
            {
                Debug.Log("There was an error get more alliance: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                nameAlliance.text = jd["name"].ToString();
                countPlayer.text = jd["count_player"].ToString();
                iconAlliance.sprite = AllianceUI.IconAlliance(jd["icon"].ToString());
            }
        }

        public void OpenProfilePlayer(string id)
        {
            // Hands the ID to ProfilePlayerUI.instance, which has to be set before this is called.
            ProfilePlayerUI.instance.OpenProfilePlayer(id);
        }
    }
}
