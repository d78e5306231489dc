/*
 * Shows the player in menus: puts the gun matching inventory cell 5 under spawn and applies
 * textures from the player_texture bundle. SetTexture(int) previews a texture without saving,
 * while Install saves the index and reapplies it.
 */
using UnityEngine;

public class PlayerUI : MonoBehaviour
{
    [SerializeField]
    private Transform spawn;
    GameObject gun;

    [SerializeField]
    private Material mat;
    [SerializeField]
    private SkinnedMeshRenderer mesh;

    /// <summary>
    /// Set by the latest SetTexture call; if it is true when Start runs, after
    /// InstallTexture.SetUI, the default gun and saved texture are not applied.
    /// </summary>
    bool gatcha;

    private void Start()
    {
        if (InstallTexture.instance != null) InstallTexture.instance.SetUI(this);
        if (!gatcha)
        {
            UpdateGun();
            SetDefault();
        }
    }

    public void UpdateGun()
    {
        if (InventaryControll.GetCellName("InventaryPlayer_", 5) != string.Empty)
        {
            if (gun != null) Destroy(gun);
            gun = Instantiate(RuntimeResources.assets["player_gun"].LoadAsset<GameObject>("gun_" + PlayerGun.ConvertItemToGun(InventaryControll.GetCellName("InventaryPlayer_", 5))), spawn);
        }
        else
        if (gun != null)
        {
            Destroy(gun);
        }
    }

    public void SetTexture(int value)
    {
        SetTexture(RuntimeResources.assets["player_texture"].LoadAsset<Texture>(value.ToString()));
    }
    
    public void SetDefault()
    {
        SetTexture(RuntimeResources.assets["player_texture"].LoadAsset<Texture>(PlayerSave.GetInt("Player_texture_", false).ToString()));
    }

    /// <summary>
    /// Saves the chosen texture index first, so SetDefault loads the newly saved value.
    /// </summary>
    public void Install(int value)
    {
        PlayerSave.SetInt("Player_texture_", value, false);
        PlayerSave.Save(true);
        SetDefault();
    }

    public void SetTexture(Texture tex, bool gatcha = false)
    {
        this.gatcha = gatcha;
        // Each call builds a new material copy, so the shared mat asset is never changed; the
        // previous copy is destroyed.
        Material m = Instantiate(mat);
        m.SetTexture("_MainTex", tex);
        Destroy(mesh.material);
        mesh.material = m;
    }

}
