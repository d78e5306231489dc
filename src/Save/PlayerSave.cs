using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// The player's own values, kept in parallel name/value lists like BaseSave and written like
/// BaseSaveFile to savePlayer.dat. The file is read on first use.
/// </summary>
public static class PlayerSave
{
    private static bool load;

    private static List<string> _intName = new List<string>();
    private static List<int> _int = new List<int>();

    private static List<string> _floatName = new List<string>();
    private static List<float> _float = new List<float>();

    private static List<string> _stringName = new List<string>();
    private static List<string> _string = new List<string>();

    private static List<string> _transformName = new List<string>();
    private static List<float> _positionX = new List<float>();
    private static List<float> _positionY = new List<float>();
    private static List<float> _positionZ = new List<float>();

    private static DataPlayer dataPlayer = new DataPlayer();

    public static string saveFile
    {
        get { return Application.persistentDataPath + "/savePlayer.dat"; }
    }

    [Serializable]
    public class DataPlayer
    {
        public List<string> _intName = new List<string>();
        public List<int> _int = new List<int>();

        public List<string> _floatName = new List<string>();
        public List<float> _float = new List<float>();

        public List<string> _stringName = new List<string>();
        public List<string> _string = new List<string>();

        public List<string> _transformName = new List<string>();
        public List<float> _posX = new List<float>();
        public List<float> _posY = new List<float>();
        public List<float> _posZ = new List<float>();
    }

    private sealed class DataPlayerBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                if (type.GetGenericTypeDefinition() != typeof(List<>))
                {
                    return false;
                }
                return IsAllowed(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(DataPlayer).Assembly;
        }
    }

    /// <summary>
    /// With false, it only copies the lists into dataPlayer and no file is written.
    /// </summary>
    public static void Save(bool _saveFile = false)
    {
        CheckLoad();
        SaveData();
        if (_saveFile)
        {
            Stream fs = File.Open(saveFile, FileMode.Create);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, dataPlayer);
            fs.Close();
        }
    }

    /// <summary>
    /// Reads savePlayer.dat again; without the file the values start empty.
    /// </summary>
    public static void Load()
    {
        load = true;
        dataPlayer = new DataPlayer();
        if (File.Exists(saveFile))
        {
            Stream fs = File.Open(saveFile, FileMode.Open);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new DataPlayerBinder();
                dataPlayer = (DataPlayer)bf.Deserialize(fs);
            }
            catch (Exception e)
            {
                Debug.Log("Player save couldn't be read: " + e.Message);
            }
            fs.Close();
        }
        LoadData();
    }

    private static void CheckLoad()
    {
        if (!load)
        {
            Load();
        }
    }

    private static void SaveData()
    {
        dataPlayer._intName = _intName;
        dataPlayer._int = _int;

        dataPlayer._floatName = _floatName;
        dataPlayer._float = _float;

        dataPlayer._stringName = _stringName;
        dataPlayer._string = _string;

        dataPlayer._transformName = _transformName;
        dataPlayer._posX = _positionX;
        dataPlayer._posY = _positionY;
        dataPlayer._posZ = _positionZ;
    }

    private static void LoadData()
    {
        _intName = dataPlayer._intName;
        _int = dataPlayer._int;

        _floatName = dataPlayer._floatName;
        _float = dataPlayer._float;

        _stringName = dataPlayer._stringName;
        _string = dataPlayer._string;

        _transformName = dataPlayer._transformName;
        _positionX = dataPlayer._posX;
        _positionY = dataPlayer._posY;
        _positionZ = dataPlayer._posZ;
    }

    private static void Missing(string key, bool log)
    {
        if (log)
        {
            Debug.Log("PlayerSave: no key " + key);
        }
    }

    public static void SetInt(string key, int value, bool save = false)
    {
        CheckLoad();
        int i = _intName.IndexOf(key);
        if (i == -1)
        {
            _intName.Add(key);
            _int.Add(value);
        }
        else
        {
            _int[i] = value;
        }
        if (save)
        {
            Save(true);
        }
    }

    public static int GetInt(string key, bool log = true)
    {
        CheckLoad();
        int i = _intName.IndexOf(key);
        if (i == -1)
        {
            Missing(key, log);
            return 0;
        }
        return _int[i];
    }

    public static void SetFloat(string key, float value, bool save = false)
    {
        CheckLoad();
        int i = _floatName.IndexOf(key);
        if (i == -1)
        {
            _floatName.Add(key);
            _float.Add(value);
        }
        else
        {
            _float[i] = value;
        }
        if (save)
        {
            Save(true);
        }
    }

    public static float GetFloat(string key, bool log = true)
    {
        CheckLoad();
        int i = _floatName.IndexOf(key);
        if (i == -1)
        {
            Missing(key, log);
            return 0f;
        }
        return _float[i];
    }

    public static void SetString(string key, string value, bool save = false)
    {
        CheckLoad();
        int i = _stringName.IndexOf(key);
        if (i == -1)
        {
            _stringName.Add(key);
            _string.Add(value);
        }
        else
        {
            _string[i] = value;
        }
        if (save)
        {
            Save(true);
        }
    }

    public static string GetString(string key, bool log = true)
    {
        CheckLoad();
        int i = _stringName.IndexOf(key);
        if (i == -1)
        {
            Missing(key, log);
            return string.Empty;
        }
        return _string[i];
    }

    public static void SetPosition(string key, Vector3 value)
    {
        CheckLoad();
        int i = _transformName.IndexOf(key);
        if (i == -1)
        {
            _transformName.Add(key);
            _positionX.Add(value.x);
            _positionY.Add(value.y);
            _positionZ.Add(value.z);
        }
        else
        {
            _positionX[i] = value.x;
            _positionY[i] = value.y;
            _positionZ[i] = value.z;
        }
    }

    public static Vector3 GetPosition(string key, bool log = true)
    {
        CheckLoad();
        int i = _transformName.IndexOf(key);
        if (i == -1)
        {
            Missing(key, log);
            return Vector3.zero;
        }
        return new Vector3(_positionX[i], _positionY[i], _positionZ[i]);
    }
}
