using UnityEngine;

/// <summary>
/// Keeps the player preview that skins are installed on.
/// </summary>
public class InstallTexture : MonoBehaviour
{
    public static InstallTexture instance;

    private PlayerUI playerUI;

    private void Awake()
    {
        instance = this;
    }

    public void SetUI(PlayerUI value)
    {
        playerUI = value;
    }
}
