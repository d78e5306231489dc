/*
 * Fetches league and battle data for the local player and alliance and hands it to LeagueUI, or
 * registers the player in the league. Each public method creates a throwaway GameObject, adds the
 * empty Runner and starts a coroutine on it, because a static class can't run coroutines itself.
 * Each coroutine posts a form to a League script on ServerData.hosts[ServerData.valueHost] and
 * waits for the reply. On success it parses the JSON for LeagueUI; on failure it only logs. The
 * host object is destroyed at the end of either branch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace NetworkAsync.League
{
    public static class League
    {
        /// <summary>
        /// Empty component whose only role is to host the coroutines started by this class.
        /// </summary>
        class Runner : MonoBehaviour
        {
        }

        public static void GetPlayer()
        {
            // The panel stays hidden until the reply arrives, and only the success branch shows it
            // again, so a failed request leaves it hidden.
            LeagueUI.instance.Panel(false);

            GameObject obj = new GameObject("GetPlayerLeague");
            // The coroutine gets its own host object so it can destroy it when done; destroying it
            // any earlier would stop the coroutine.
            obj.AddComponent<Runner>().StartCoroutine(_GetPlayer(obj));
        }

        static IEnumerator _GetPlayer(GameObject obj)
        {
            WWWForm form = new WWWForm();
            // With the log flag false, a missing PlayerID is sent as an empty string and no log
            // line is written.
            form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/League/getPlayerLeague.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error get player league: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                LeagueUI.instance.SetUI(LeagueUI.Type.Player, jd);
                LeagueUI.instance.Panel(true);
            }
            Object.Destroy(obj);
        }

        public static void GetAllianceLeague()
        {
            LeagueUI.instance.Panel(false);

            GameObject obj = new GameObject("GetAllianceLeague");
            obj.AddComponent<Runner>().StartCoroutine(_GetAllianceLeague(obj));
        }

        static IEnumerator _GetAllianceLeague(GameObject obj)
        {
            WWWForm form = new WWWForm();
            // AllianceID is written by ProfilePlayer.GetAllData from its id_alliance field.
            form.AddField("idAlliance", NetworkAsync.Alliance.Alliance.AllianceID);

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/League/getAllianceLeague.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error get alliance league: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                LeagueUI.instance.SetUI(LeagueUI.Type.Alliance, jd);
                LeagueUI.instance.Panel(true);
            }
            Object.Destroy(obj);
        }

        public static void GetBatlle()
        {
            LeagueUI.instance.Panel(false);

            GameObject obj = new GameObject("GetBatlle");
            obj.AddComponent<Runner>().StartCoroutine(_GetBatlle(obj));
        }

        static IEnumerator _GetBatlle(GameObject obj)
        {
            WWWForm form = new WWWForm();
            form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));
            form.AddField("idAlliance", NetworkAsync.Alliance.Alliance.AllianceID);

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/League/getBatlle.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error get batlle: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                // The battle reply goes to SetDataBatlle rather than SetUI.
                LeagueUI.instance.SetDataBatlle(jd);
                LeagueUI.instance.Panel(true);
            }
            Object.Destroy(obj);
        }

        public static void SetPlayerToLeague()
        {
            // Unlike the three getters, this request leaves LeagueUI untouched, and the reply is
            // only logged.
            GameObject obj = new GameObject("SetPlayerToLeague");
            obj.AddComponent<Runner>().StartCoroutine(_SetPlayerToLeague(obj));
        }

        static IEnumerator _SetPlayerToLeague(GameObject obj)
        {
            WWWForm form = new WWWForm();
            form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/League/setPlayerToLeague.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error set player to league: " + www.error);
            }
            else
            {
                Debug.Log("Set player to league: " + www.text);
            }
            Object.Destroy(obj);
        }
    }
}
