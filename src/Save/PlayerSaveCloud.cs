/*
 * SaveCloud uploads the bytes of savePlayer.dat as they are on disk, base64-encoded, from a
 * coroutine on a GameObject that survives scene loads. The upload waits for a player id and sends
 * an MD5 of the data plus ServerData.secretKey. CloudSaveFile asks for the server's copy, and only
 * a non-empty base64 reply reaches the file, PlayerSave and the scene change.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Uploads savePlayer.dat and restores it from the server.
/// </summary>
public static class PlayerSaveCloud
{
    private class Runner : MonoBehaviour
    {
    }

    public static void SaveCloud(string idPlayer)
    {
        // The file is read rather than PlayerSave's memory, so values never written by Save(true)
        // aren't uploaded.
        if (!File.Exists(PlayerSave.saveFile))
        {
            Debug.Log("Player save couldn't be found!");
            return;
        }
        string data = Convert.ToBase64String(File.ReadAllBytes(PlayerSave.saveFile));

        GameObject obj = new GameObject("PlayerSaveCloud");
        // Kept across scene loads so the upload can finish after the scene changes.
        UnityEngine.Object.DontDestroyOnLoad(obj);
        obj.AddComponent<Runner>().StartCoroutine(_SaveCloud(obj, idPlayer, data));
    }

    private static IEnumerator _SaveCloud(GameObject obj, string idPlayer, string data)
    {
        // A first launch saves before GetAllData has named the player: the upload waits for that id.
        while (idPlayer == string.Empty)
        {
            yield return null;
            idPlayer = PlayerSave.GetString("PlayerID", false);
        }
        WWWForm form = new WWWForm();
        form.AddField("idPlayer", idPlayer);
        form.AddField("Data", data);
        form.AddField("Hash", Hash.Md5Sum(data + ServerData.secretKey));

        WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Player/setSave.php?", form);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("There was an error saving the player: " + www.error);
        }
        else
        {
            Debug.Log("Player saved to the server: " + www.text);
        }
        UnityEngine.Object.Destroy(obj);
    }

    /// <summary>
    /// Replaces the local player save with the server's copy and restarts the scene the player is in, in the
    /// same mode, through the "load" scene.
    /// </summary>
    public static void CloudSaveFile()
    {
        GameObject obj = new GameObject("PlayerSaveCloud");
        UnityEngine.Object.DontDestroyOnLoad(obj);
        // The id is read once and, unlike the upload, there is no wait, so an empty id is sent as
        // it is.
        obj.AddComponent<Runner>().StartCoroutine(_CloudSaveFile(obj, PlayerSave.GetString("PlayerID", false)));
    }

    private static IEnumerator _CloudSaveFile(GameObject obj, string idPlayer)
    {
        WWWForm form = new WWWForm();
        form.AddField("idPlayer", idPlayer);

        WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Player/getSave.php?", form);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("There was an error getting the player save: " + www.error);
        }
        else if (www.text.Trim() == string.Empty)
        {
            Debug.Log("No player save on the server");
        }
        else
        {
            try
            {
                // FromBase64String throws before WriteAllBytes runs, so a bad reply leaves the
                // local file untouched.
                File.WriteAllBytes(PlayerSave.saveFile, Convert.FromBase64String(www.text.Trim()));
                // Reloads so the in-memory values match the new file before the scene restarts.
                PlayerSave.Load();
                LoadScene.nameLoad = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("load");
            }
            catch (FormatException)
            {
                // Only FormatException is caught here, not a failed file write.
                Debug.Log("The player save answer is not base64: " + www.text);
            }
        }
        UnityEngine.Object.Destroy(obj);
    }
}
