using System;
using System.Collections;
using System.IO;
using BaseSaveSystem.Class;
using UnityEngine;

/// <summary>
/// cloudData holds the base bytes the next base load reads.
/// </summary>
public static class ProfileBase
{
    private class Runner : MonoBehaviour
    {
    }

    public static byte[] cloudData;

    public static string idEnemy = string.Empty;

    public static string idTestBase = string.Empty;

    public static string idWatchBase = string.Empty;

    /// <summary>
    /// True while LoadData is downloading.
    /// </summary>
    public static bool load;

    public static void LoadData(string id)
    {
        idEnemy = id;
        load = true;

        GameObject obj = new GameObject("ProfileBase");
        UnityEngine.Object.DontDestroyOnLoad(obj);
        obj.AddComponent<Runner>().StartCoroutine(_LoadData(obj, id));
    }

    private static IEnumerator _LoadData(GameObject obj, string id)
    {
        WWWForm form = new WWWForm();
        form.AddField("idPlayer", PlayerSave.GetString("PlayerID", false));
        form.AddField("id", id);

        WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Base/getBase.php?", form);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("There was an error getting the base: " + www.error);
            idEnemy = string.Empty;
        }
        else
        {
            try
            {
                cloudData = Convert.FromBase64String(www.text.Trim());
            }
            catch (FormatException)
            {
                Debug.Log("The base answer is not base64: " + www.text);
                idEnemy = string.Empty;
            }
        }
        load = false;
        UnityEngine.Object.Destroy(obj);
    }

    /// <summary>
    /// Without a chosen enemy, the next load reads the player's own saved base. The profile chosen for a
    /// watch or a test has been used by then.
    /// </summary>
    public static void SetDefault()
    {
        idTestBase = string.Empty;
        idWatchBase = string.Empty;
        if (string.IsNullOrEmpty(idEnemy))
        {
            cloudData = File.Exists(BaseSaveFile.saveFile) ? File.ReadAllBytes(BaseSaveFile.saveFile) : null;
        }
    }
}
