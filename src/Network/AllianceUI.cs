/*
 * Holds the alliance panels under the static field instatnce and loads an alliance icon sprite by
 * code from RuntimeResources.assets.
 */
using UnityEngine;

public class AllianceUI : MonoBehaviour
{
    public static AllianceUI instatnce;

    public GameObject panelAlliance;
    public GameObject panelMoreAlliance;

    void Awake()
    {
        instatnce = this;
    }

    public static Sprite IconAlliance(string code)
    {
        return RuntimeResources.assets["alliance_icon"].LoadAsset<Sprite>(code);
    }
}
