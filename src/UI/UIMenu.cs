/*
 * Main menu holder. _Start reads the crypto and gold amounts from EncriptValue into static caches,
 * writes them into the texts, and then starts LvlManager. OpenShop shows one shop panel and
 * disables the tab button of that same panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu screen: crypto and gold, the player's level, the shop tabs and the inventory panel.
/// </summary>
public class UIMenu : MonoBehaviour
{
    public static UIMenu instance;

    /// <summary>
    /// Same order as shopButtons and shopPanels.
    /// </summary>
    public enum ShopPanel { Box, Crypto }

    public Button[] shopButtons;

    [SerializeField]
    private GameObject panelShop;

    [SerializeField]
    private GameObject[] shopPanels;

    [SerializeField]
    private GameObject panelInventary;

    [SerializeField]
    private Text cryptoText;

    [SerializeField]
    private Text goldText;

    public Image imgLevel;

    public Text lvlPlayerText;

    public Text poitnLvlPlayerText;

    public GameObject panelLoadAnswer;

    /// <summary>
    /// Set only by GetCrypto; SetCrypto shows this cached value, so GetCrypto must run first. The
    /// same holds for gold.
    /// </summary>
    private static int crypto;

    private static int gold;

    void Awake()
    {
        instance = this;
    }

    public void _Start()
    {
        GetCrypto();
        GetGold();
        SetCrypto();
        SetGold();
        LvlManager.instance._Start();
    }

    public static void OpenShop(ShopPanel panel)
    {
        instance.panelShop.SetActive(true);
        for (int i = 0; i < instance.shopPanels.Length; i++)
        {
            // The enum value is used as an index, so OpenShop(ShopPanel.Crypto) shows
            // shopPanels[1] and hides the others.
            instance.shopPanels[i].SetActive(i == (int)panel);
        }
        for (int i = 0; i < instance.shopButtons.Length; i++)
        {
            // Only the button of the open panel is disabled, so the other tabs stay clickable.
            instance.shopButtons[i].interactable = i != (int)panel;
        }
    }

    public static int GetCrypto()
    {
        crypto = EncriptValue.GetInt("Crypto");
        return crypto;
    }

    public static int GetGold()
    {
        gold = EncriptValue.GetInt("Gold");
        return gold;
    }

    public void SetCrypto()
    {
        cryptoText.text = crypto.ToString();
    }

    public void SetGold()
    {
        goldText.text = gold.ToString();
    }

    public void OpenInventary()
    {
        panelInventary.SetActive(true);
    }
}
