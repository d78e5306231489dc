/*
 * Holds named entries in parallel static lists, where the key at index i of _arrayNameColor pairs
 * with _color[i].
 */
using System;
using System.Collections.Generic;

namespace BaseSaveSystem.Class
{
    public class BaseSaveColor
    {
        public static List<string> _arrayNameColor = new List<string>();
        public static List<SaveFloat> _color = new List<SaveFloat>();

        [Serializable]
        public class SaveFloat
        {
        }
    }
}
