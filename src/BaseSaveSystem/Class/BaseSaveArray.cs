/*
 * Holds named float arrays in parallel static lists: the key at index i of _arrayNameFloat names
 * _array[i]. ArraySaveFloat wraps a list so that each list can be one serializable element.
 */
using System;
using System.Collections.Generic;

namespace BaseSaveSystem.Class
{
    public class BaseSaveArray
    {
        public static List<string> _arrayNameFloat = new List<string>();
        public static List<ArraySaveFloat> _array = new List<ArraySaveFloat>();

        public static List<string> _arrayNameVector = new List<string>();
        public static List<ArraySaveVector> _arrayVector = new List<ArraySaveVector>();

        [Serializable]
        public class ArraySaveFloat
        {
            public List<float> array = new List<float>();
        }

        [Serializable]
        public class ArraySaveVector
        {
        }
    }
}
