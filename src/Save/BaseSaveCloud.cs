/*
 * SaveCloud runs BaseSaveFile.SaveData and serializes dataPlayer in memory to base64. It then
 * posts that data with the rooms, the about text and a checksum from a coroutine on a GameObject
 * kept across scene loads. A successful upload sets LoadBaseStart, which writes savePlayer.dat,
 * and then calls done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BaseSaveSystem.Class;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Uploads BaseSaveFile.dataPlayer, serialized as BaseSaveFile writes saveBase.dat, and reads such
/// bytes back into it.
/// </summary>
public static class BaseSaveCloud
{
    private class Runner : MonoBehaviour
    {
    }

    public static void SaveCloud(string idPlayer, string rooms, string about, UnityAction done = null)
    {
        // Runs before serialization, so the upload carries dataPlayer as SaveData leaves it.
        BaseSaveFile.SaveData();
        MemoryStream ms = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(ms, BaseSaveFile.dataPlayer);
        // Base64 lets the binary bytes travel as a text form field.
        string data = Convert.ToBase64String(ms.ToArray());
        ms.Close();

        GameObject obj = new GameObject("BaseSaveCloud");
        UnityEngine.Object.DontDestroyOnLoad(obj);
        obj.AddComponent<Runner>().StartCoroutine(_SaveCloud(obj, idPlayer, rooms, about, data, done));
    }

    private static IEnumerator _SaveCloud(GameObject obj, string idPlayer, string rooms, string about, string data, UnityAction done)
    {
        // A first launch saves before GetAllData has named the player: the upload waits for that id.
        while (idPlayer == string.Empty)
        {
            // Waits one frame between reads of PlayerID, with no time limit.
            yield return null;
            idPlayer = PlayerSave.GetString("PlayerID", false);
        }
        WWWForm form = new WWWForm();
        form.AddField("idPlayer", idPlayer);
        form.AddField("Rooms", rooms);
        form.AddField("About", about);
        form.AddField("Data", data);
        // The hash covers the same base64 string that is sent, so any change to Data changes Hash.
        form.AddField("Hash", Hash.Md5Sum(data + ServerData.secretKey));

        WWW www = new WWW(ServerData.hosts[ServerData.valueHost] + "/Replica/Base/setBase.php?", form);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("There was an error saving the base: " + www.error);
        }
        else
        {
            Debug.Log("Base saved to the server: " + www.text);
            PlayerSave.SetInt("LoadBaseStart", 1, true);
            // done runs only after a successful upload.
            if (done != null)
            {
                done();
            }
        }
        UnityEngine.Object.Destroy(obj);
    }

    /// <summary>
    /// Null or empty bytes leave dataPlayer as it is.
    /// </summary>
    public static void ReadByte(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
        {
            return;
        }
        MemoryStream ms = new MemoryStream(bytes);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new BaseSaveFile.DataPlayerBinder();
        // The whole object is replaced, and errors from Deserialize or the cast reach the caller
        // because there is no try here.
        BaseSaveFile.dataPlayer = (BaseSaveFile.DataPlayer)bf.Deserialize(ms);
        ms.Close();
    }
}
