/*
 * Downloads the local player's profile and spreads it over the game state, fetches another
 * player's profile for display, and forwards single value updates. The GetAllData reply fills the
 * PlayerSave identity and score, the EncriptValue currencies and the static alliance fields. It
 * then writes savePlayer.dat once and refreshes whichever menus are loaded. GetMore hides
 * ProfilePlayerUI and reopens it with the fetched profile. Set routes through one lazily created
 * ProfilePlayer whose GetData component sits on its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using LitJson;
using NetworkAsync.League;

namespace NetworkAsync.Profile
{
    public class ProfilePlayer
    {
        public enum Type
        {
            Profile
        }

        public GetData setValue;

        /// <summary>
        /// Shared instance made on the first Set call; it is passed to GetData.Set along with the
        /// value.
        /// </summary>
        static ProfilePlayer profilePlayer;

        class Runner : MonoBehaviour
        {
        }

        public static void GetAllData()
        {
            GameObject obj = new GameObject("GetAllData");
            obj.AddComponent<Runner>().StartCoroutine(_GetAllData(obj));
        }

        static IEnumerator _GetAllData(GameObject obj)
        {
            WWWForm form = new WWWForm();
            form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Profile/getAllData.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error get all data: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);

                PlayerSave.SetString("PlayerID", jd["id"].ToString(), false);
                PlayerSave.SetString("NamePlayer", jd["name"].ToString(), false);
                // Numbers are parsed with the invariant culture, so a score of "1500" gives 1500
                // on any device locale; a value that isn't an integer makes int.Parse throw.
                PlayerSave.SetInt("LvlPlayerScore", int.Parse(jd["score"].ToString(), CultureInfo.InvariantCulture));

                EncriptValue.SetInt("Crypto", int.Parse(jd["crypto"].ToString(), CultureInfo.InvariantCulture));
                EncriptValue.SetInt("Gold", int.Parse(jd["gold"].ToString(), CultureInfo.InvariantCulture));
                EncriptValue.SetDouble("InfoEncripted", double.Parse(jd["info"].ToString(), CultureInfo.InvariantCulture));

                // These fields feed the alliance and battle requests in League.
                NetworkAsync.Alliance.Alliance.AllianceID = jd["id_alliance"].ToString();
                NetworkAsync.Alliance.Alliance.AllianceType = jd["type_alliance"].ToString();
                NetworkAsync.Alliance.Alliance.AllianceIDCreator = jd["creator_alliance"].ToString();

                // The Set calls above pass no save flag, so their values stay in memory until this
                // single write to savePlayer.dat.
                PlayerSave.Save(true);

                // Skipped when no UIMenu exists in the loaded scene.
                if (UIMenu.instance != null)
                {
                    UIMenu.GetCrypto();
                    UIMenu.GetGold();
                    UIMenu.instance.SetCrypto();
                    UIMenu.instance.SetGold();
                }

                // The reply is kept on LeagueUI even when there is no instance, and it is applied
                // at once through _Start when one exists.
                LeagueUI.jd = jd;
                if (LeagueUI.instance != null)
                    LeagueUI.instance._Start();

                // Reached only on success, so a failed request leaves loadServer as it was.
                ControlGame.instance.loadServer = true;
                ControlGame.instance.SmothCanvas();
            }
            Object.Destroy(obj);
        }

        public static void GetMore(string id, Type type)
        {
            ProfilePlayerUI.instance.Panel(false);

            GameObject obj = new GameObject("GetMore");
            obj.AddComponent<Runner>().StartCoroutine(_GetMore(obj, id, type));
        }

        static IEnumerator _GetMore(GameObject obj, string id, Type type)
        {
            WWWForm form = new WWWForm();
            form.AddField("idPlayer", id);
            // The enum name is sent, e.g. "Profile".
            form.AddField("Type", type.ToString());

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Profile/getMore.php?", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error get more profile: " + www.error);
            }
            else
            {
                JsonData jd = JsonMapper.ToObject(www.text);
                ProfilePlayerUI.instance.Profile(jd);
                ProfilePlayerUI.instance.Panel(true);
            }
            Object.Destroy(obj);
        }

        public static void Set(string name, string value, string id = "")
        {
            if (profilePlayer == null)
                profilePlayer = new ProfilePlayer();

            // Unity's null check also treats a destroyed component as null, so a removed SetValue
            // object is recreated here.
            if (profilePlayer.setValue == null)
                profilePlayer.setValue = new GameObject("SetValue").AddComponent<GetData>();

            profilePlayer.setValue.Set(name, value, id, profilePlayer, false);
        }
    }
}
