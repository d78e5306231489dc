/*
 * Checks the connection by posting the player ID to the current host; load is true while the
 * request runs, and connect holds the result afterwards.
 */
using System.Collections;
using UnityEngine;

public static class CheckInternet
{
    public static bool load;
    public static bool connect;

    class Runner : MonoBehaviour
    {
    }

    public static void Connect(bool showPanel = false)
    {
        load = true;

        // A temporary GameObject hosts the coroutine because a static class cannot run one, and
        // _Connect destroys it at the end.
        GameObject obj = new GameObject("CheckInternet");
        obj.AddComponent<Runner>().StartCoroutine(_Connect(obj, showPanel));
    }

    static IEnumerator _Connect(GameObject obj, bool showPanel)
    {
        WWWForm form = new WWWForm();
        form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));

        WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Check/checkInternet.php?", form);
        yield return www;

        connect = www.error == null;
        if (!connect)
            Debug.Log("There was an error check internet: " + www.error);

        load = false;

        // The no-internet panel appears only when the caller asked for it and the request failed.
        if (showPanel && !connect)
            PanelOk.Open(LocalizationManager.GetWord("NoInternet"));

        Object.Destroy(obj);
    }
}
