/*
 * The static constructor loads the ten named bundles from StreamingAssets into assets the first
 * time the class is used. The icon and flag getters then look a sprite up by name in one bundle,
 * while Load reads a prefab through Resources.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RuntimeResources
{
    public static Dictionary<string, AssetBundle> assets = new Dictionary<string, AssetBundle>();

    static string[] nameBundles = { "scene_objs", "maps", "drones", "player_gun", "player_texture", "alliance_icon", "rang", "flags", "icon_enemy", "icon_player" };

    static RuntimeResources()
    {
        for (int i = 0; i < nameBundles.Length; i++)
        {
            assets.Add(nameBundles[i], AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/" + nameBundles[i]));
        }
    }

    public static GameObject Load(string path)
    {
        // The as cast gives null when the asset is missing or isn't a GameObject.
        return Resources.Load(path) as GameObject;
    }

    public static Sprite IconEnemy(string value)
    {
        // E.g. value "3" loads the sprite "enemy_3".
        return assets["icon_enemy"].LoadAsset<Sprite>("enemy_" + value);
    }

    public static Sprite IconEnemyBig(string value)
    {
        return assets["icon_enemy"].LoadAsset<Sprite>("enemybig_" + value);
    }

    public static Sprite Flag(string country)
    {
        return assets["flags"].LoadAsset<Sprite>(country);
    }

    public static Sprite IconPlayer(string icon)
    {
        return assets["icon_player"].LoadAsset<Sprite>(icon);
    }
}
