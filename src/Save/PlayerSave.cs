/*
 * Every getter goes through Data(), which loads the file on first use, and looks the key up in the
 * matching name list. A missing key gives 0, 0f, an empty string or Vector3.zero, and is logged
 * only when log is true. Setters overwrite the value at the key's index or append a new name and
 * value together, which keeps each name list as long as its value lists. Nothing reaches the disk
 * unless save is true or Save(true) is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BaseSaveSystem.Class;
using UnityEngine;

/// <summary>
/// The player's own values, kept in the same parallel name/value lists as the base and written
/// like BaseSaveFile to savePlayer.dat. The file is read on first use.
/// </summary>
public static class PlayerSave
{
    /// <summary>
    /// Null only until the first Data() or Load call.
    /// </summary>
    private static BaseSaveFile.DataPlayer data;

    public static string saveFile
    {
        get { return Application.persistentDataPath + "/savePlayer.dat"; }
    }

    /// <summary>
    /// With false, the values stay in memory and no file is written.
    /// </summary>
    public static void Save(bool _saveFile = false)
    {
        if (_saveFile)
        {
            // FileMode.Create replaces the whole file with the current values.
            Stream fs = File.Open(saveFile, FileMode.Create);
            new BinaryFormatter().Serialize(fs, Data());
            fs.Close();
        }
    }

    /// <summary>
    /// Reads savePlayer.dat again; without the file the values start empty.
    /// </summary>
    public static void Load()
    {
        // A fresh object is made first, so an unreadable file leaves empty values instead of null.
        data = new BaseSaveFile.DataPlayer();
        if (File.Exists(saveFile))
        {
            Stream fs = File.Open(saveFile, FileMode.Open);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new BaseSaveFile.DataPlayerBinder();
                data = (BaseSaveFile.DataPlayer)bf.Deserialize(fs);
            }
            catch (Exception e)
            {
                Debug.Log("Player save couldn't be read: " + e.Message);
            }
            // The stream is closed after a caught read failure too, since only the deserialization
            // is inside the try.
            fs.Close();
        }
    }

    private static BaseSaveFile.DataPlayer Data()
    {
        if (data == null)
        {
            Load();
        }
        return data;
    }

    private static int Find(List<string> names, string key, bool log)
    {
        // IndexOf returns the first match, and Set never adds a name that is already listed.
        int i = names.IndexOf(key);
        if (i == -1 && log)
        {
            Debug.Log("PlayerSave: no key " + key);
        }
        return i;
    }

    private static void Set<T>(List<string> names, List<T> values, string key, T value, bool save)
    {
        int i = names.IndexOf(key);
        if (i == -1)
        {
            names.Add(key);
            values.Add(value);
        }
        else
        {
            values[i] = value;
        }
        if (save)
        {
            Save(true);
        }
    }

    public static void SetInt(string key, int value, bool save = false)
    {
        Set(Data()._intName, Data()._int, key, value, save);
    }

    public static int GetInt(string key, bool log = true)
    {
        int i = Find(Data()._intName, key, log);
        // data was set by the Data() call above, so it can be read directly here.
        return i == -1 ? 0 : data._int[i];
    }

    public static float GetFloat(string key, bool log = true)
    {
        int i = Find(Data()._floatName, key, log);
        // This class has no float setter, so float values only come from a loaded file.
        return i == -1 ? 0f : data._float[i];
    }

    public static void SetString(string key, string value, bool save = false)
    {
        Set(Data()._stringName, Data()._string, key, value, save);
    }

    public static string GetString(string key, bool log = true)
    {
        int i = Find(Data()._stringName, key, log);
        return i == -1 ? string.Empty : data._string[i];
    }

    public static void SetPosition(string key, Vector3 value)
    {
        // There is no save flag here, so a new position stays in memory until Save(true).
        int i = Find(Data()._transformName, key, false);
        if (i == -1)
        {
            data._transformName.Add(key);
            data._posX.Add(value.x);
            data._posY.Add(value.y);
            data._posZ.Add(value.z);
        }
        else
        {
            data._posX[i] = value.x;
            data._posY[i] = value.y;
            data._posZ[i] = value.z;
        }
    }

    public static Vector3 GetPosition(string key, bool log = true)
    {
        int i = Find(Data()._transformName, key, log);
        // E.g. a key at index 2 gives (_posX[2], _posY[2], _posZ[2]).
        return i == -1 ? Vector3.zero : new Vector3(data._posX[i], data._posY[i], data._posZ[i]);
    }
}
