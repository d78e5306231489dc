/*
 * Static string-to-int dictionary, null until assigned, having no initializer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BaseSaveSystem.Class
{
    [System.Serializable]
    public class BaseSaveDictionary
    {
        public static Dictionary<string, int> listDictionary;
    }
}
