using UnityEngine;

/// <summary>
/// Root of the screen shown while watching another player's base.
/// </summary>
public class WatchBase : MonoBehaviour
{
    public static WatchBase instance;

    void Awake()
    {
        instance = this;
    }
}
