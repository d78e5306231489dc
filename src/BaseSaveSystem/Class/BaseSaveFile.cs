/*
 * Moves BaseSave's data between memory and a binary file. DataPlayer groups the stores as name
 * lists beside value lists: ints, floats, strings, positions and rotations split into six float
 * lists, float arrays, colors and vector arrays. SaveData points DataPlayer's lists at the
 * BaseSave, BaseSaveArray and BaseSaveColor lists, and LoadData points those back. Both sides
 * therefore share the same list objects rather than copies. Save and SaveFile serialize dataPlayer
 * with BinaryFormatter to saveBase.dat under Application.persistentDataPath. Load and LoadFile
 * deserialize it through DataPlayerBinder and then run LoadData.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using static BaseSaveSystem.Class.BaseSaveArray;
using static BaseSaveSystem.Class.BaseSaveColor;
using System.Runtime.Serialization;

namespace BaseSaveSystem.Class
{
    public class BaseSaveFile
    {
        /// <summary>
        /// Replaced by each successful deserialize; after SaveData or LoadData, its lists are the
        /// same objects BaseSave uses.
        /// </summary>
        public static DataPlayer dataPlayer = new DataPlayer();

        public static string saveFile = Application.persistentDataPath + "/saveBase.dat";

        [Serializable]
        public class DataPlayer
        {
            //int
            public List<string> _intName = new List<string>();
            public List<int> _int = new List<int>();

            //float
            public List<string> _floatName = new List<string>();
            public List<float> _float = new List<float>();

            //string
            public List<string> _stringName = new List<string>();
            public List<string> _string = new List<string>();

            //transform
            public List<string> _transformName = new List<string>();
            /// <summary>
            /// Positions and rotations are kept as one list per axis, matched by index to
            /// _transformName.
            /// </summary>
            public List<float> _posX = new List<float>();
            public List<float> _posY = new List<float>();
            public List<float> _posZ = new List<float>();
            public List<float> _rotX = new List<float>();
            public List<float> _rotY = new List<float>();
            public List<float> _rotZ = new List<float>();

            //array
            public List<string> _nameArray = new List<string>();
            public List<ArraySaveFloat> _intArray = new List<ArraySaveFloat>();

            //color
            public List<string> _nameColor = new List<string>();
            public List<SaveFloat> _color = new List<SaveFloat>();

            public List<string> _arrayNameVector = new List<string>();
            public List<ArraySaveVector> _arrayVector = new List<ArraySaveVector>();
        }

        internal sealed class DataPlayerBinder : SerializationBinder
        {
            /// <summary>
            /// Rebuilds the type from the assembly and type names in the stream. It throws
            /// SerializationException for unresolved or disallowed types, which aborts Deserialize.
            /// </summary>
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
                // Arrays are judged by their element type, and generics only as List<T> judged by
                // T. For example, List<int> passes, while Dictionary<string,int> fails because its
                // definition is not List<>.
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
                // Anything else must be a primitive, string, or a type from the assembly that
                // declares DataPlayer.
                return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(DataPlayer).Assembly;
            }
        }

        public static void Save(bool _saveFile = false)
        {
            Stream fs = null;
            BinaryFormatter bf = new BinaryFormatter();
            // Save(false) only refreshes dataPlayer through SaveData. Save(true) opens the file
            // first, creating or truncating it, then serializes.
            if (_saveFile == true)
            {
                fs = File.Open(saveFile, FileMode.Create);
            }
            SaveData();
            if (_saveFile == true)
            {
                bf.Serialize(fs, dataPlayer);
                fs.Close();
            }
        }

        public static void Load(bool _loadFile = false)
        {
            // Returns before anything else when the file is missing, so even Load(false) then
            // skips LoadData.
            if (!File.Exists(saveFile))
            {
                return;
            }
            Stream fs = null;
            // With _loadFile false, the existing dataPlayer is copied into BaseSave without
            // reading from disk.
            if (_loadFile == true)
            {
                fs = File.Open(saveFile, FileMode.Open);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new DataPlayerBinder();
                try
                {
                    // On failure the stream is closed and the exception rethrown, leaving
                    // dataPlayer as it was.
                    dataPlayer = (DataPlayer)bf.Deserialize(fs);
                }
                catch
                {
                    fs.Close();
                    throw;
                }
            }
            LoadData();
            if (_loadFile == true)
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Always writes the file, unlike Save with its default argument.
        /// </summary>
        public static void SaveFile()
        {
            Stream fs = File.Open(saveFile, FileMode.Create);
            BinaryFormatter bf = new BinaryFormatter();
            SaveData();
            bf.Serialize(fs, dataPlayer);
            fs.Close();
        }

        public static void LoadFile()
        {
            if (!File.Exists(saveFile))
            {
                // Logs instead of throwing, and BaseSave keeps its current data.
                Debug.Log("save game couldn't be found!");
                return;
            }
            Stream fs = File.Open(saveFile, FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new DataPlayerBinder();
            try
            {
                dataPlayer = (DataPlayer)bf.Deserialize(fs);
            }
            catch
            {
                fs.Close();
                throw;
            }
            LoadData();
            fs.Close();
        }

        public static void SaveData()
        {
            //int
            dataPlayer._intName = BaseSave._intName;
            // Plain assignments share the lists rather than copying them, so later BaseSave
            // changes show up in dataPlayer and are what Serialize writes.
            dataPlayer._int = BaseSave._int;

            //float
            dataPlayer._floatName = BaseSave._floatName;
            dataPlayer._float = BaseSave._float;

            //string
            dataPlayer._stringName = BaseSave._stringName;
            dataPlayer._string = BaseSave._string;

            //transform
            dataPlayer._transformName = BaseSave._transformName;
            dataPlayer._posX = BaseSave._positionX;
            dataPlayer._posY = BaseSave._positionY;
            dataPlayer._posZ = BaseSave._positionZ;

            dataPlayer._rotX = BaseSave._rotationX;
            dataPlayer._rotY = BaseSave._rotationY;
            dataPlayer._rotZ = BaseSave._rotationZ;

            //array
            dataPlayer._nameArray = BaseSaveArray._arrayNameFloat;
            dataPlayer._intArray = BaseSaveArray._array;

            //color
            dataPlayer._nameColor = BaseSaveColor._arrayNameColor;
            dataPlayer._color = BaseSaveColor._color;

            //vector
            dataPlayer._arrayNameVector = BaseSaveArray._arrayNameVector;
            dataPlayer._arrayVector = BaseSaveArray._arrayVector;
        }

        public static void LoadData()
        {
            //int
            BaseSave._intName = dataPlayer._intName;
            // From here on, BaseSave works directly on the deserialized lists.
            BaseSave._int = dataPlayer._int;

            //float
            BaseSave._floatName = dataPlayer._floatName;
            BaseSave._float = dataPlayer._float;

            //string
            BaseSave._stringName = dataPlayer._stringName;
            BaseSave._string = dataPlayer._string;

            //transform
            BaseSave._transformName = dataPlayer._transformName;
            BaseSave._positionX = dataPlayer._posX;
            BaseSave._positionY = dataPlayer._posY;
            BaseSave._positionZ = dataPlayer._posZ;

            BaseSave._rotationX = dataPlayer._rotX;
            BaseSave._rotationY = dataPlayer._rotY;
            BaseSave._rotationZ = dataPlayer._rotZ;

            //array
            BaseSaveArray._arrayNameFloat = dataPlayer._nameArray;
            BaseSaveArray._array = dataPlayer._intArray;

            //color
            BaseSaveColor._arrayNameColor = dataPlayer._nameColor;
            BaseSaveColor._color = dataPlayer._color;

            BaseSaveArray._arrayNameVector = dataPlayer._arrayNameVector;
            BaseSaveArray._arrayVector = dataPlayer._arrayVector;
        }

        public static void Delete()
        {
            // File.Delete does not throw when the file is absent, and the in-memory data is left
            // untouched.
            File.Delete(saveFile);
        }
    }
}
