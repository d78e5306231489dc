/*
 * Asks BaseSaveControl to preload resources: only the given object's prefab by its name, or every
 * name in namePrefabs when obj is null.
 */
using BaseSaveSystem;
using UnityEngine;

public static class AssetGPULoader
{
    public static void PreLoadObject(GameObject obj)
    {
        if (obj != null)
        {
            BaseSaveControl.ResourcesPreLoad(obj.name);
            return;
        }

        for (int i = 0; i < BaseSaveControl.namePrefabs.Length; i++)
        {
            BaseSaveControl.ResourcesPreLoad(BaseSaveControl.namePrefabs[i]);
        }
    }
}
