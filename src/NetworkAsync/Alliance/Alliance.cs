/*
 * Wraps the alliance server calls as static methods and keeps the player's alliance state in
 * static fields. Each public method creates a temporary GameObject with a Runner to host a
 * coroutine, since a static class cannot run one. The coroutine posts a form to the current host,
 * parses the JSON reply with LitJson and finally destroys that object. Request errors are only
 * logged and change no state. Calls are not queued, so overlapping replies update the fields in
 * the order they arrive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using NetworkAsync.Profile;

namespace NetworkAsync.Alliance
{
    public static class Alliance
    {
        /// <summary>
        /// These three fields are empty when the player has no alliance; JoinAlliance fills them
        /// and LeaveAlliance clears them.
        /// </summary>
        public static string AllianceID = string.Empty;
        public static string AllianceIDCreator = string.Empty;
        public static string AllianceType = string.Empty;
        /// <summary>
        /// IDs from the last alliance list reply; SetInvite appends to it and LeaveAlliance empties
        /// it.
        /// </summary>
        public static List<string> listIdAlliance = new List<string>();

        /// <summary>
        /// An empty MonoBehaviour whose only job is to run the coroutines.
        /// </summary>
        class Runner : MonoBehaviour
        {
        }

        public static void GetListIdAlliance(string idAlliance)
        {
            GameObject obj = new GameObject("GetListIdAlliance");
            obj.AddComponent<Runner>().StartCoroutine(_GetListIdAlliance(obj, idAlliance));
        }

        static IEnumerator _GetListIdAlliance(GameObject obj, string idAlliance)
        {
            WWWForm form = new WWWForm();
            form.AddField("idAlliance", idAlliance);

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Alliance/getListIdAlliance.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error get list id alliance: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                // The list is cleared only after a good reply, so a failed request keeps the old
                // entries; each element of the JSON array is stored in its string form.
                listIdAlliance.Clear();
                for (int i = 0; i < jd.Count; i++)
                {
                    listIdAlliance.Add(jd[i].ToString());
                }
            }
            // Runs after both branches, removing the host object once the reply has been handled.
            Object.Destroy(obj);
        }

        public static void GetMyInvite(bool createPanel)
        {
            GameObject obj = new GameObject("GetMyInvite");
            obj.AddComponent<Runner>().StartCoroutine(_GetMyInvite(obj, createPanel));
        }

        static IEnumerator _GetMyInvite(GameObject obj, bool createPanel)
        {
            WWWForm form = new WWWForm();
            form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Alliance/getMyInvite.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error get my invite: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                // Without a ProfilePlayerUI in the scene the reply is dropped; createPanel is
                // passed through unchanged.
                if (ProfilePlayerUI.instance != null)
                    ProfilePlayerUI.instance.SetList(jd, createPanel);
            }
            Object.Destroy(obj);
        }

        public static void JoinAlliance(string idAlliance, string idPlayer)
        {
            GameObject obj = new GameObject("JoinAlliance");
            obj.AddComponent<Runner>().StartCoroutine(_JoinAlliance(obj, idAlliance, idPlayer));
        }

        static IEnumerator _JoinAlliance(GameObject obj, string idAlliance, string idPlayer)
        {
            WWWForm form = new WWWForm();
            form.AddField("idAlliance", idAlliance);
            form.AddField("idPlayer", idPlayer);

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Alliance/joinAlliance.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error join alliance: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                // Any check value other than the text false counts as success; for example, check
                // true with id_alliance 7 sets AllianceID to "7" along with the type and creator.
                if (jd["check"].ToString() != "false")
                {
                    AllianceID = jd["id_alliance"].ToString();
                    AllianceType = jd["type_alliance"].ToString();
                    AllianceIDCreator = jd["creator_alliance"].ToString();
                }
            }
            Object.Destroy(obj);
        }

        public static void LeaveAlliance(string idAlliance, string idPlayer)
        {
            GameObject obj = new GameObject("LeaveAlliance");
            obj.AddComponent<Runner>().StartCoroutine(_LeaveAlliance(obj, idAlliance, idPlayer));
        }

        static IEnumerator _LeaveAlliance(GameObject obj, string idAlliance, string idPlayer)
        {
            WWWForm form = new WWWForm();
            form.AddField("idAlliance", idAlliance);
            form.AddField("idPlayer", idPlayer);

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Alliance/leaveAlliance.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error leave alliance: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                // The state is cleared only when the alliance left is the current one, so leaving
                // any other ID leaves AllianceID as it is.
                if (jd["check"].ToString() != "false" && AllianceID == idAlliance)
                {
                    AllianceID = string.Empty;
                    AllianceType = string.Empty;
                    AllianceIDCreator = string.Empty;
                    listIdAlliance.Clear();
                }
            }
            Object.Destroy(obj);
        }

        public static void SetInvite(string idAlliance, string idPlayer)
        {
            GameObject obj = new GameObject("SetInvite");
            obj.AddComponent<Runner>().StartCoroutine(_SetInvite(obj, idAlliance, idPlayer));
        }

        static IEnumerator _SetInvite(GameObject obj, string idAlliance, string idPlayer)
        {
            WWWForm form = new WWWForm();
            form.AddField("idAlliance", idAlliance);
            form.AddField("idPlayer", idPlayer);

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Alliance/setInvite.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error set invite: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                // A successful invite adds the player only if it is not already listed, which
                // keeps this path from adding duplicates.
                if (jd["check"].ToString() != "false" && !listIdAlliance.Contains(idPlayer))
                {
                    listIdAlliance.Add(idPlayer);
                }
            }
            Object.Destroy(obj);
        }

        public static void SetListInviteRemove(string idAlliance)
        {
            GameObject obj = new GameObject("SetListInviteRemove");
            obj.AddComponent<Runner>().StartCoroutine(_SetListInviteRemove(obj, idAlliance));
        }

        static IEnumerator _SetListInviteRemove(GameObject obj, string idAlliance)
        {
            WWWForm form = new WWWForm();
            form.AddField("idAlliance", idAlliance);
            // Unlike the other calls, the player ID comes from the save rather than a parameter,
            // and the reply is only logged.
            form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Alliance/removeInvite.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error remove invite: " + www.error);
            }
            else
            {
                Debug.Log("Remove invite " + idAlliance + ": " + www.text);
            }
            Object.Destroy(obj);
        }
    }
}
