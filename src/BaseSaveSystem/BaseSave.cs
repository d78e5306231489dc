/*
 * Keeps the base's saved values in parallel static lists, one key list for each kind of value, and
 * reads and writes them through a linear key lookup. A setter either appends the key and its value
 * together or overwrites the value in place, so positions in the lists stay matched. A getter
 * returns a default for a missing key. Float arrays live in BaseSaveArray and are copied on the
 * way in and out. Save and Load pass control to BaseSaveFile.
 */
using System.Collections.Generic;
using BaseSaveSystem.Class;
using UnityEngine;

namespace BaseSaveSystem
{
    /// <summary>
    /// Key/value store of the base. Each name list holds the key of the value at the same index;
    /// BaseSaveFile copies these lists into its DataPlayer.
    /// </summary>
    public static class BaseSave
    {
        //int
        public static List<string> _intName = new List<string>();
        public static List<int> _int = new List<int>();

        //float
        public static List<string> _floatName = new List<string>();
        public static List<float> _float = new List<float>();

        //string
        public static List<string> _stringName = new List<string>();
        public static List<string> _string = new List<string>();

        //transform
        public static List<string> _transformName = new List<string>();
        public static List<float> _positionX = new List<float>();
        public static List<float> _positionY = new List<float>();
        public static List<float> _positionZ = new List<float>();
        public static List<float> _rotationX = new List<float>();
        public static List<float> _rotationY = new List<float>();
        public static List<float> _rotationZ = new List<float>();

        public static void SetInt(string key, int value)
        {
            // IndexOf scans the keys in order, so each lookup takes time that grows with the
            // number of keys.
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
        }

        public static int GetInt(string key, bool log = true)
        {
            int i = _intName.IndexOf(key);
            if (i == -1)
            {
                if (log)
                {
                    Debug.Log("BaseSave: no int key " + key);
                }
                // A missing key returns 0, which looks the same as a stored 0; passing log as
                // false stops the message.
                return 0;
            }
            return _int[i];
        }

        public static void SetString(string key, string value)
        {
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
        }

        public static string GetString(string key)
        {
            int i = _stringName.IndexOf(key);
            if (i == -1)
            {
                // A missing key returns an empty string.
                return string.Empty;
            }
            return _string[i];
        }

        public static void SetPosition(string key, Vector3 value)
        {
            int i = _transformName.IndexOf(key);
            if (i == -1)
            {
                _transformName.Add(key);
                _positionX.Add(value.x);
                _positionY.Add(value.y);
                _positionZ.Add(value.z);
                // A new entry starts with zero rotation; a later update changes only the position.
                _rotationX.Add(0f);
                _rotationY.Add(0f);
                _rotationZ.Add(0f);
            }
            else
            {
                _positionX[i] = value.x;
                _positionY[i] = value.y;
                _positionZ[i] = value.z;
            }
        }

        public static Vector3 GetPosition(string key)
        {
            int i = _transformName.IndexOf(key);
            if (i == -1)
            {
                // A missing key returns the origin.
                return Vector3.zero;
            }
            return new Vector3(_positionX[i], _positionY[i], _positionZ[i]);
        }

        /// <summary>
        /// The list is copied in and out, so later changes to the caller's list are not stored
        /// until it is set again.
        /// </summary>
        public static void SetArrayFloat(string key, List<float> value)
        {
            int i = BaseSaveArray._arrayNameFloat.IndexOf(key);
            if (i == -1)
            {
                BaseSaveArray.ArraySaveFloat item = new BaseSaveArray.ArraySaveFloat();
                // Stores a copy, so the caller's list can change without touching the saved one.
                item.array = new List<float>(value);
                BaseSaveArray._arrayNameFloat.Add(key);
                BaseSaveArray._array.Add(item);
            }
            else
            {
                BaseSaveArray._array[i].array = new List<float>(value);
            }
        }

        public static List<float> GetArrayFloat(string key)
        {
            int i = BaseSaveArray._arrayNameFloat.IndexOf(key);
            if (i == -1)
            {
                // A missing key returns a new empty list, never null.
                return new List<float>();
            }
            // Returns a copy, so changing it does not change the store until SetArrayFloat is
            // called again.
            return new List<float>(BaseSaveArray._array[i].array);
        }

        public static void Save()
        {
            BaseSaveFile.Save(true);
        }

        public static void Load()
        {
            BaseSaveFile.Load(true);
        }
    }
}
