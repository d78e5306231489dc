/*
 * Serves as the main menu's button hub: it opens and closes panels, shops, chat, help, alliance
 * and inventory views, starts scenes through a loading scene, and asks the cloud save to restore.
 * Opening a panel stops camera follow by clearing FallowCamera.move, and ClosePanel sets it again.
 * OpenAlliance starts CheckInternet, waits in a coroutine while it loads and quits if there is no
 * connection. Inventory methods pick which InventoryArray children are shown and bind them to the
 * shared Inventary as its box or player side.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using NetworkAsync.Alliance;
using UnityEngine.Analytics;


public class MainMenu : MonoBehaviour
{
    
    public static MainMenu instance;

    private GameObject objUI;

    [SerializeField]
    private Transform[] parent;

    [SerializeField]
    GameObject quit;

    [SerializeField]
    GameObject roomEditor;

    public Inventary inventary;

    [SerializeField]
    InventoryArray[] arrayInventary;

    [SerializeField]
    InventoryArray[] arrayInventaryPlayer;

    public GameObject[] butFlash;

    bool dontCamera;

    int subtitle;

    void Awake()
    {
        instance = this;
    }

    public void OpenPanel(GameObject obj)
    {
        obj.SetActive(true);
        CameraButton(false);
    }
    public void ClosePanel(AnimationMenu obj)
    {
        obj.Close();
        CameraButton(true);
    }

    public void PanelOpen(GameObject obj)
    {
        obj.SetActive(true);
        CameraButton(false);
    }
    /// <summary>
    /// Unlike ClosePanel, leaves FallowCamera.move as it was, so the camera stays still after a
    /// panel opened with PanelOpen is closed here.
    /// </summary>
    public void PanelClose(GameObject obj)
    {
        obj.SetActive(false);
    }


    public void OpenFind()
    {
        MenuFind.Open();
    }

    public void OpenControlConsole()
    {
        ControlConsoleMenu.instance.Open();
    }

    /// <summary>
    /// shop is used both as the index into shopButtons and as a ShopPanel value, so the button order
    /// must match the enum order.
    /// </summary>
    public void ShopButtons(int shop)
    {
        for (int i = 0; i < UIMenu.instance.shopButtons.Length; i++)
        {
            UIMenu.instance.shopButtons[i].interactable = true;
        }
        // The chosen tab is the one left non-interactive; a shop outside the button array throws
        // before the shop opens.
        UIMenu.instance.shopButtons[shop].interactable = false;
        UIMenu.OpenShop((UIMenu.ShopPanel)shop);
    }
    public void OpenShopContainer()
    {
        UIMenu.OpenShop(UIMenu.ShopPanel.Box);
    }

    public void GetAllData()
    {
        NetworkAsync.Profile.ProfilePlayer.GetAllData();
    }

    public void CameraButton(bool _open)
    {
        FallowCamera.move = _open;
    }

    public void OpenHelp()
    {
        Application.OpenURL("https://wiki.studio.example/");
        Analytics.CustomEvent("Open Help from setting", new Dictionary<string, object>());
    }

    public void OpenChat()
    {
        NetworkAsync.Chat.ChatControl.instance.Open();
    }

    public void OpenAlliance()
    {
        CheckInternet.Connect(true);
        StartCoroutine(_connect());
    }

    /// <summary>
    /// Polls each frame until CheckInternet finishes loading; without a connection nothing opens.
    /// </summary>
    IEnumerator _connect()
    {

        while (CheckInternet.load)
        {
            yield return null;
        }

        if (!CheckInternet.connect)
        {
            yield break;
        }
        AllianceControll.instance.OpenAlliance(true);
        // With no alliance joined, the panel for more alliance options is hidden after the
        // alliance view opens.
        if (NetworkAsync.Alliance.Alliance.AllianceID == "")
        {
            AllianceUI.instatnce.panelMoreAlliance.SetActive(false);
        }
    }


    public void StartScene(string _name, ControlGame.TypeGame _type)
    {

        // Both values go into static fields before the async load starts, so the "load" scene
        // finds them set.
        ControlGame._typeGame = _type;
        LoadScene.nameLoad = _name;

        SceneManager.LoadSceneAsync("load");
    }

  
    public void ChangeBase()
    {
        
        PositionObject.instance.Change(true);
        PositionObject.instance.buttonClose.SetActive(true);
    }


    private void Update()
    {
        // Each Escape press only shows the quit panel; nothing here hides it again.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quit.SetActive(true);
        }
    }

    public void RestoreSave()
    {
        Analytics.CustomEvent("Restore save", new Dictionary<string, object>());
        // Passes OkRestore and PanelOk.Close as the panel's callbacks; the restore itself only
        // runs through OkRestore.
        PanelOk.Open(LocalizationManager.GetWord("YouAreRestore"),false, OkRestore,PanelOk.Close, LocalizationManager.GetWord("Restore"));
       
    }

    public void OkRestore()
    {
        PlayerSaveCloud.CloudSaveFile();
    }


    /// <summary>
    /// Does the same as OkRestore, without the confirm panel.
    /// </summary>
    public void RestartGame()
    {
        PlayerSaveCloud.CloudSaveFile();
    }

    public void PlayButton()
    {
        AudioManager.Play("Button");
    }

    public void OpenInventary(int value)
    {
        for (int i = 0; i < arrayInventary.Length; i++)
        {
            arrayInventary[i].gameObject.SetActive(false);
        }
        // The parent of the first array is treated as the container for every box array and is
        // shown again here, since OpenInventaryPlayer with value 2 hides it.
        arrayInventary[0].gameObject.transform.parent.gameObject.SetActive(true);
        arrayInventary[value].gameObject.SetActive(true);
        inventary.SetArrayBox(arrayInventary[value]);

        UIMenu.instance.OpenInventary();

        for (int i = 0; i < butFlash.Length; i++)
        {

            butFlash[i].SetActive(false);
        }
        // Tab 2 also rebuilds and opens the locked-items info.
        if (value == 2)
        {
            LockedInfo.instance.ClearObjs();
            LockedInfo.instance.UpdateLockedFlash();
            LockedInfo.instance.Open();
        }
    }

    public void SetInventaryArray(int value)
    {
        inventary.SetArrayBox(arrayInventary[value]);
    }

    /// <summary>
    /// After resetting the selection, calls the refresh of whichever of the room editor, enemy
    /// search and drone panels is currently active.
    /// </summary>
    public void CloseInventary()
    {
        inventary.SetSelectDefault();

        if (roomEditor.activeSelf)
        {
            BaseEditor.instance.CheckRoom();
        }


        if (FindEnemy.instance.Active())
        {
            FindEnemy.instance.GetDataPlayer();
        }

        if (BaseDronesMenu.instance.PanelActive())
        {
            BaseDronesUI.instance.OpenPanel();
        }
    }

    public void OpenInventaryPlayer(int value)
    {
        for (int i = 0; i < arrayInventaryPlayer.Length; i++)
        {
            arrayInventaryPlayer[i].gameObject.SetActive(false);
        }

        // Values 0 and 1 pick that player array directly; value 2 reuses player array 1 with box
        // array 0 for the alliance bank, and value 3 pairs box array 3 with player array 0. Other
        // values leave every player array hidden.
        if (value == 1 || value == 0)
        {
            arrayInventaryPlayer[value].gameObject.SetActive(true);
            inventary.SetArrayPlayer(arrayInventaryPlayer[value]);
        }
        else if (value == 2)
        {
            inventary.SetArrayBox(arrayInventary[0]);
            arrayInventaryPlayer[value - 1].gameObject.SetActive(true);
            inventary.SetArrayPlayer(arrayInventaryPlayer[value - 1]);

            UIMenu.instance.OpenInventary();

            for (int i = 0; i < arrayInventary.Length; i++)
            {
                arrayInventary[i].gameObject.SetActive(false);
            }

            arrayInventary[0].gameObject.transform.parent.gameObject.SetActive(false);
            AllianceBank.instance.Open(inventary);
        }

        // Runs for every value, so the bank panel is switched off whenever a tab other than 2 is
        // opened.
        AllianceBank.instance.SetPanel(value == 2);


        if (value == 3)
        {

            inventary.SetArrayBox(arrayInventary[3]);
            inventary.SetArrayPlayer(arrayInventaryPlayer[0]);

            UIMenu.instance.OpenInventary();

            for (int i = 0; i < arrayInventary.Length; i++)
            {
                arrayInventary[i].gameObject.SetActive(false);
            }


            arrayInventary[3].gameObject.SetActive(true);

            arrayInventary[0].gameObject.transform.parent.gameObject.SetActive(true);

            for (int i = 0; i < arrayInventaryPlayer.Length; i++)
            {
                arrayInventaryPlayer[i].gameObject.SetActive(false);
            }

            arrayInventaryPlayer[0].gameObject.SetActive(true);

            for (int i = 0; i < butFlash.Length; i++)
            {

                butFlash[i].SetActive(false);
            }


        }


    }

    public void DontOpenCamera(bool value)
    {
    }

    Camera _camera;
    /// <summary>
    /// DisableCamera(true) turns the main camera off after half a second of scaled time;
    /// DisableCamera(false) turns it on at once and sets dontCamera, which cancels an off still
    /// pending. E.g. true then false within 0.5 s leaves the camera on.
    /// </summary>
    public void DisableCamera(bool value)
    {
        if (value)
        {
            dontCamera = false;
            StartCoroutine(_CamSet());
        }
        else
        {
            if (_camera == null)
            {
                // Camera.main is looked up once and cached in _camera.
                _camera = Camera.main;
            }
            dontCamera = true;
            _camera.enabled = true;
        }
    }

    IEnumerator _CamSet()
    {
        yield return new WaitForSeconds(0.5f);
        if (_camera == null)
        {
            _camera = Camera.main;
        }

        if (!dontCamera)
        {
            _camera.enabled = false;
        }
        dontCamera = false;
    }

    public void OpenCryptoShop()
    {
        UIMenu.OpenShop(UIMenu.ShopPanel.Crypto);
        // Both opening the crypto shop and closing the offer set SafeboxOpenPanel to 1.
        PlayerSave.SetInt("SafeboxOpenPanel", 1, true);
        Analytics.CustomEvent("Safe box: Open shop", new Dictionary<string, object>());
    }

    public void CloseCryptoShop()
    {
        Analytics.CustomEvent("Safe box: Close panel offer", new Dictionary<string, object>());
        PlayerSave.SetInt("SafeboxOpenPanel", 1, true);
    }
}
