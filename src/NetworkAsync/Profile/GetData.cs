/*
 * Collects profile value writes and posts them to the server in one request, two seconds after the
 * first Set. Each Set appends "name,value;" to dataToServer, but only the first call starts Send,
 * so the id and add flag of later calls are ignored. Send posts the player id, the batch and an
 * MD5 of the batch plus the server key to the add or set endpoint. It logs the reply and destroys
 * the object a second later; DontDestroyOnLoad keeps it alive across scene loads until then.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace NetworkAsync.Profile
{
    public class GetData : MonoBehaviour
    {
        private string dataToServer;
        private ProfilePlayer profilePlayer;

        private bool once = true;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public void Set(string nameTable, string value, string id, ProfilePlayer pp, bool add)
        {
            dataToServer += nameTable + ",";
            dataToServer += value + ";";
            profilePlayer = pp;

            if (once)
                StartCoroutine(Send(id, nameTable, add));

            once = false;
        }

        public IEnumerator Send(string id, string nameT, bool add)
        {
            yield return new WaitForSeconds(2);

            // Clears the ProfilePlayer's setValue when sending starts, so the writes after this
            // are not added to this object.
            profilePlayer.setValue = null;

            WWWForm form = new WWWForm();
            form.AddField("idPlayer", (id == string.Empty ? PlayerSave.GetString("PlayerID") : id));
            form.AddField("Data", dataToServer);
            form.AddField("Hash", Hash.Md5Sum(dataToServer + ServerData.secretKey));

            WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Value/" + (add ? "add" : "set") + "Value.php?", form);

            yield return www;

            if (www.error != null)
            {
                Debug.Log("There was an error getting the set value array: " + www.error);
            }
            else
            {
                Debug.Log((add ? "add" : "set") + " data - " + nameT + ": " + www.text);
            }
            Destroy(gameObject, 1);
        }
    }
}
