/*
 * Loads a rank sprite by code from the rang entry of RuntimeResources.assets.
 */
using UnityEngine;

public static class RangController
{
    public static Sprite RangPlayer(string code)
    {
        return RuntimeResources.assets["rang"].LoadAsset<Sprite>(code);
    }
}
