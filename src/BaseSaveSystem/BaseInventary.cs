/*
 * Stores an inventory slot as a name and a count under one key, using BaseSave's separate string
 * and int stores so that the same key holds both.
 */
using BaseSaveSystem.Class;
using UnityEngine;

namespace BaseSaveSystem
{
    public static class BaseInventary
    {
        public static void SetInventary(string nameInvantary, string name, int value)
        {
            BaseSave.SetString(nameInvantary, name);
            BaseSave.SetInt(nameInvantary, value);
        }

        public static string GetInventaryName(string nameInvantary)
        {
            return BaseSave.GetString(nameInvantary);
        }


        public static int GetInventaryValue(string nameInvantary)
        {
            return BaseSave.GetInt(nameInvantary);
        }

        /// <summary>
        /// Clearing writes an empty name and 0 rather than removing the key.
        /// </summary>
        public static void Remove(string nameInvantary)
        {
            BaseSave.SetString(nameInvantary, string.Empty);
            BaseSave.SetInt(nameInvantary, 0);
        }
    }
}
