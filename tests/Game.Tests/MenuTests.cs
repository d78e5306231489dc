/*
 * Runs the example menu scene and checks its modes, sounds, panels, shop and inventory screens,
 * room plan, building search, item installs, level awards, player preview and button layout.
 * Launch clears the menu-tests folder and lets a test prepare state before the scene is built. It
 * then steps until the server data has loaded and the save is no longer awaited, plus 1.2 seconds.
 * The helpers condense scene state into strings or booleans, so each assertion compares one
 * compact value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseSaveSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Example.Scene;
using Scene = Example.Scene;

public class MenuTests
{
    static void Launch(Action beforeScene = null)
    {
        string folder = Path.Combine(Path.GetTempPath(), "menu-tests");
        // The folder is created and then deleted with its contents, so it is gone whether or not
        // an earlier run left it, and the call cannot fail on a missing folder.
        Directory.CreateDirectory(folder).Delete(true);
        Scene.Start(folder);
        beforeScene?.Invoke();
        Scene.BuildMenuScene();
        Assert.True(PlayerLoop.RunUntil(() => ControlGame.instance.loadServer && !ControlGame.instance.waitLoadSave, 10f));
        PlayerLoop.Run(1.2f);
    }

    static void NoExceptions()
    {
        // Fails when any captured log line mentions an exception, including one caught and logged
        // by the scene.
        Assert.DoesNotContain(Debug.logs, l => l.Contains("Exception"));
    }

    static GameObject Spawn(string prefab, Vector3 position)
    {
        return Object.Instantiate(RuntimeResources.assets["scene_objs"].LoadAsset<GameObject>(prefab), position, Quaternion.identity);
    }

    static bool On(object target, string field)
    {
        return Get<GameObject>(target, field).activeSelf;
    }

    static string PanelOkText()
    {
        return Get<Text>(PanelOk.instance, "text").text;
    }

    static string Mode()
    {
        // The flags follow the order menu, change, game, watch, so "ChangeBase 0100" means only
        // the change root is active.
        return ControlGame._typeGame + " " + string.Concat(Array.ConvertAll(new[] { ControlGame.menu, ControlGame.change, ControlGame.game, ControlGame.watch }, r => r.activeSelf ? 1 : 0));
    }

    static string Cell(string inventary, int cell)
    {
        return InventaryControll.GetCellName(inventary, cell);
    }

    [Fact]
    public void Modes()
    {
        Launch();
        ObjectImgPosition pos = ControlConsole.instance.GetComponentInChildren<ObjectImgPosition>();
        // A laser and a velcro are spawned so that AboutBase has more than the saved objects to
        // count.
        Spawn("laser", new Vector3(20, 0, 0));
        Spawn("velcro", new Vector3(22, 0, 0));
        PlayerLoop.Step();

        MainMenu.instance.ChangeBase();
        Assert.Equal("ChangeBase 0100", Mode());
        Assert.True(PositionObject.instance.buttonClose.activeSelf && On(pos, "img"));

        // The minigame flag is set and loadServer cleared so the test can check that CloseChange
        // resets the first and triggers a reload that sets the second within 5 seconds.
        CreateFurniture.instance.openMinig = true;
        ControlGame.instance.loadServer = false;
        ControlGame.instance.CloseChange();
        Assert.Equal("Menu 1000", Mode());
        Assert.False(CreateFurniture.instance.openMinig || On(pos, "img"));
        Assert.True(PlayerLoop.RunUntil(() => ControlGame.instance.loadServer, 5f));

        // Rooms gives one digit per room, and AboutBase gives a comma-separated count list.
        Assert.Equal("1000000000 0,1,1,1,1,0", ControlGame.instance.Rooms() + " " + ControlGame.instance.AboutBase());
        NoExceptions();
    }

    [Fact]
    public void Sounds()
    {
        AudioManager manager = null;
        Launch(() =>
        {
            GameObject obj = new GameObject("KeptAudioManager");
            // The object stays inactive while sounds are assigned, so Unity runs the component's
            // Awake only when SetActive(true) is called with the array already in place.
            obj.SetActive(false);
            manager = obj.AddComponent<AudioManager>();
            manager.sounds = new[] { new Sound { name = "Step", nameAddiction = "Alarm" }, new Sound { name = "Alarm" }, new Sound { name = "Shot", instance = true, volume = 0.5f, pitch = 2 } };
            obj.SetActive(true);
        });
        AudioSource step = manager.sounds[0].source;

        AudioManager.Play("Step");
        Assert.True(step.isPlaying);
        AudioManager.Play("Alarm");
        AudioManager.Stop("Step");
        Assert.False(step.isPlaying);
        // While Alarm, Step's nameAddiction, is playing, a new Play of Step does not start it.
        AudioManager.Play("Step");
        Assert.False(step.isPlaying);

        AudioManager.Play("Shot");
        // Shot is marked instance, so it plays on its own AudioSource on an object named "Shot",
        // carrying volume 0.5 and pitch 2.
        AudioSource shot = Array.Find(Object.FindObjectsOfType<AudioSource>(), a => a.gameObject.name == "Shot");
        Assert.True(shot.isPlaying);
        Assert.Equal("0.5 2", shot.volume + " " + shot.pitch);

        AudioManager.Play("Nope");
        // An unknown name only logs a message, and NoExceptions confirms nothing was thrown.
        Assert.Contains("Sound: Nope not found!", Debug.logs[Debug.logs.Count - 1]);
        NoExceptions();
    }

    [Fact]
    public void MainMenuButtonsAndInventory()
    {
        Launch();
        MainMenu menu = MainMenu.instance;
        InventoryArray[] boxes = Get<InventoryArray[]>(menu, "arrayInventary");
        InventoryArray[] players = Get<InventoryArray[]>(menu, "arrayInventaryPlayer");
        GameObject container = boxes[0].transform.parent.gameObject;

        menu.PlayButton();
        Assert.True(Array.Find(AudioManager.instance.sounds, s => s.name == "Button").source.isPlaying);

        GameObject panel = new GameObject("Panel");
        menu.OpenPanel(panel);
        // Opening a panel blocks camera movement, and closing it through its AnimationMenu hides
        // it and lets the camera move again.
        Assert.True(panel.activeSelf && !FallowCamera.move);
        menu.ClosePanel(panel.AddComponent<AnimationMenu>());
        Assert.True(!panel.activeSelf && FallowCamera.move);

        GameObject[] shop = Get<GameObject[]>(UIMenu.instance, "shopPanels");
        menu.ShopButtons(1);
        // The chosen shop page is shown and its own tab button is made non-interactable while the
        // other stays usable.
        Assert.True(shop[1].activeSelf && !shop[0].activeSelf && UIMenu.instance.shopButtons[0].interactable && !UIMenu.instance.shopButtons[1].interactable);
        menu.OpenShopContainer();
        Assert.True(shop[0].activeSelf && !shop[1].activeSelf);

        menu.OpenInventary(2);
        Assert.True(boxes[2].gameObject.activeSelf && !boxes[0].gameObject.activeSelf && container.activeSelf);
        Assert.True(On(UIMenu.instance, "panelInventary") && On(LockedInfo.instance, "panel"));
        Assert.DoesNotContain(menu.butFlash, b => b.activeSelf);

        GameObject bank = Get<GameObject>(AllianceBank.instance, "panelBank");
        menu.OpenInventaryPlayer(2);
        // Player inventory 2 shows players[1], opens the bank panel and hides the base inventory
        // container.
        Assert.True(bank.activeSelf && !container.activeSelf && players[1].gameObject.activeSelf);

        Camera camera = Camera.main;
        menu.DisableCamera(true);
        // The camera is still on after 0.4 seconds and off by 0.6.
        PlayerLoop.Run(0.4f);
        Assert.True(camera.enabled);
        PlayerLoop.Run(0.2f);
        Assert.False(camera.enabled);
        menu.DisableCamera(false);
        // An enable issued after a disable cancels the pending switch, so the camera stays on
        // after 0.6 seconds.
        menu.DisableCamera(true);
        menu.DisableCamera(false);
        PlayerLoop.Run(0.6f);
        Assert.True(camera.enabled);

        menu.OpenCryptoShop();
        Assert.True(shop[1].activeSelf && PlayerSave.GetInt("SafeboxOpenPanel") == 1);

        Input.keysDown.Add("Escape");
        PlayerLoop.Step();
        Assert.True(On(menu, "quit"));

        string id = PlayerSave.GetString("PlayerID");
        // An empty save on the fake server makes RestartGame log the missing save and stay out of
        // the load scene.
        Scene.server.state.Get(id).saveData = string.Empty;
        menu.RestartGame();
        Assert.True(PlayerLoop.RunUntil(() => Debug.logs.Contains("No player save on the server"), 5f));
        Assert.DoesNotContain("load", SceneManager.loadedScenes);

        // The VIP time is stored and the file encoded before SaveCloud, so the server copy must
        // match this exact base64.
        PlayerSave.SetString("UtcTimeVipTime", "9999999999", true);
        string save = Convert.ToBase64String(File.ReadAllBytes(PlayerSave.saveFile));
        PlayerSaveCloud.SaveCloud(id);
        Assert.True(PlayerLoop.RunUntil(() => Scene.server.state.Get(id).saveData == save, 5f));
        // The VIP time is cleared locally. The VIP icon coming back after the restore can only be
        // explained by the cloud copy being applied.
        PlayerSave.SetString("UtcTimeVipTime", string.Empty, true);
        menu.RestoreSave();
        Assert.True(On(PanelOk.instance, "buttonCancel"));
        PanelOk.instance.Ok();
        Assert.True(PlayerLoop.RunUntil(() => On(Vip.instance, "iconVip") && !ControlGame.instance.waitLoadSave, 10f));
        Assert.True(SceneManager.loadedScenes.Contains("load") && ControlGame.menu.activeSelf && ControlGame._typeGame == ControlGame.TypeGame.Menu);

        int loads = SceneManager.loadedScenes.Count;
        MainMenu.instance.StartScene("Scene_1", ControlGame.TypeGame.Game);
        // StartScene switches the game type, records the target scene and loads the "load" scene
        // next.
        Assert.True(ControlGame._typeGame == ControlGame.TypeGame.Game && LoadScene.nameLoad == "Scene_1" && SceneManager.loadedScenes[loads] == "load");
        NoExceptions();
    }

    static string Offered(PlanBase plan, int mask)
    {
        // Bit i of mask marks room i as owned. For example, 0b101 owns rooms 0 and 2.
        for (int i = 0; i < 10; i++)
        {
            PlayerSave.SetInt("Room_" + i, (mask >> i) & 1);
        }
        plan.Set(Color.red, Color.green);
        string offered = string.Empty;
        for (int i = 0; i < 10; i++)
        {
            int number = plan.room[i].img.GetComponent<ButtonRoom>().number;
            // An offered room's button carries its own index and is tinted with the second colour.
            // A non-offered room is white when owned and red otherwise.
            Assert.Equal(number == i ? Color.green : ((mask >> i) & 1) == 1 ? Color.white : Color.red, plan.room[i].img.color);
            offered += number == i ? i.ToString() : string.Empty;
        }
        return offered;
    }

    [Fact]
    public void BasePlan()
    {
        Launch();
        PlanBase plan = Get<PlanBase>(BaseEditor.instance, "planBase");
        Set(plan, "planType", 0);
        // With plan type 0 and rooms 0 and 2 owned, rooms 1, 3, 6 and 7 are offered.
        Assert.Equal("1367", Offered(plan, 0b101));
        Set(plan, "planType", 4);
        Assert.Equal("347", Offered(plan, 0b1100111));
        Assert.Equal("8", Offered(plan, 0b11111111));
        Assert.Equal("9", Offered(plan, 0b111111111));
        // Every odd mask from 1 to 1023 (512 cases, always owning room 0) is tried for plan types
        // 0 to 3, and CheckRoom must agree with the buttons on every room.
        for (int type = 0; type < 4; type++)
        {
            Set(plan, "planType", type);
            for (int mask = 1; mask < 1024; mask += 2)
            {
                string offered = Offered(plan, mask);
                for (int i = 0; i < 10; i++)
                {
                    Assert.Equal(offered.Contains(i.ToString()), plan.CheckRoom("Scene_" + type, i));
                }
            }
        }

        plan.RoomActive(4);
        // Activating room 4 leaves exactly one outline enabled, on room 4.
        Assert.Same(plan.room[4], Assert.Single(plan.room, r => r.img.GetComponent<Outline>().enabled));
        plan.SetActive(2, false);
        Assert.False(plan.room[2].img.enabled);
        plan.SetAttack(LitJson.JsonMapper.ToObject("[1,0,1,0,0,0,0,0,0,1]"));
        // SetAttack enables room images one per JSON entry, so the array reads back as
        // "1010000001".
        Assert.Equal("1010000001", string.Concat(Array.ConvertAll(plan.room, r => r.img.enabled ? 1 : 0)));
    }

    [Fact]
    public void FindBuildings()
    {
        Launch();
        Spawn("laboratory", new Vector3(30, 0, 30));
        GameObject near = Spawn("server", new Vector3(5, 0, -20));
        Spawn("server", new Vector3(60, 0, 60));
        PlayerLoop.Step();

        MainMenu.instance.OpenFind();
        Assert.True(MenuFind.instance.panelFind.activeSelf);
        Button[] buttons = Get<Button[]>(MenuFind.instance, "buttons");
        // The interactable pattern reflects which building kinds exist in the base once the
        // laboratory and the two servers are spawned.
        Assert.Equal(new[] { true, true, false, true, false, true }, Array.ConvertAll(buttons, b => b.interactable));

        MenuFind.instance.Click(3);
        // After Click(3) and 3 seconds, the camera frames the server at (5, 0, -20), not the one
        // at (60, 0, 60).
        PlayerLoop.Run(3f);
        Transform camera = Camera.main.transform;
        FallowCamera f = FallowCamera.instance;
        Vector3 expected = near.transform.position - camera.forward * f.distance + camera.up * f.offsetY;
        // Like the camera's follow mode, the expected point backs off along the view by distance,
        // rises by offsetY, and then has its height forced to distance.
        expected.y = f.distance;
        Assert.True(Vector3.Distance(expected, camera.position) < 0.05f);
        NoExceptions();
    }

    static void Install(PanelSelectInstall row)
    {
        row.Click();
        InstallModul.instance.Install();
    }

    static InventaryItem[] Icons()
    {
        return Get<InventoryArray[]>(MainMenu.instance, "arrayInventary")[2].GetComponentsInChildren<InventaryItem>();
    }

    /// <summary>
    /// The item put in cell of the base inventory, box 2 opened, a tap on the item's icon and the use button.
    /// </summary>
    static PanelSelectInstall[] OpenInstall(string item, int cell)
    {
        // The stored value is 10 + cell, so cell 0 holds 10 and cell 3 holds 13. These numbers
        // reappear in the install assertions.
        InventaryControll.SetCell("InventaryBase_", cell, item, 10 + cell, false);
        MainMenu.instance.OpenInventary(2);
        PlayerLoop.Step();
        // Inventory icons are instantiated, so each carries its item's name with "(Clone)"
        // appended.
        Array.Find(Icons(), i => i.name == item + "(Clone)").OnPointerClick(null);
        Assert.True(On(MainMenu.instance.inventary, "butUse"));
        MainMenu.instance.inventary.Use();
        PlayerLoop.Step();
        return Get<Transform>(InstallModul.instance, "parentCellForInstal").GetComponentsInChildren<PanelSelectInstall>();
    }

    [Fact]
    public void InstallGunOrModule()
    {
        Launch();
        GameObject panel = Get<GameObject>(InstallModul.instance, "panel");
        InventaryControll.SetCell("InventaryPlayer_", 2, "Item10", 1, false);
        // The final 7 of the param string matches the InventaryDrone_7_ prefix of the drone
        // inventories checked below.
        PlayerSave.SetString("InventaryPlayer_2param", "0,0,0,0,7");

        Install(Assert.Single(OpenInstall("Item11", 0)));
        // The item moves with its count, 10 from cell 0, into gun slot 0 of drone 7. The base cell
        // empties and the panel closes.
        Assert.Equal("Item11 10", Cell("InventaryDrone_7_Gun_", 0) + " " + InventaryControll.GetCellValue("InventaryDrone_7_Gun_", 0));
        Assert.True(Cell("InventaryBase_", 0) == string.Empty && !panel.activeSelf);
        PlayerLoop.Step();
        Assert.DoesNotContain(Icons(), i => i.name == "Item11(Clone)");

        Install(OpenInstall("Item12", 1)[0]);
        // A second gun for the occupied slot is refused with the ItemBusy message, and both items
        // stay where they were.
        Assert.Equal(LocalizationManager.GetWord("ItemBusy"), PanelOkText());
        Assert.Equal("Item12 Item11", Cell("InventaryBase_", 1) + " " + Cell("InventaryDrone_7_Gun_", 0));

        PanelSelectInstall drone = OpenInstall("Item20", 2)[0];
        // Installing before a row is clicked keeps the panel open and moves nothing.
        InstallModul.instance.Install();
        Assert.True(panel.activeSelf && Cell("InventaryDrone_7_Modul_", 0) == string.Empty);
        Install(drone);
        Assert.Equal("Item20", Cell("InventaryDrone_7_Modul_", 0) + Cell("InventaryBase_", 2));

        // Two guards, ids 9 and 10, are created so that the install list for Item24 can be
        // checked, and it still holds a single row.
        BaseSaveControl.SetObj(9, "Enemy", "Guard", new List<float> { 0, 0, 0, 0 });
        GameObject guard = BaseSaveControl.CreateObj(9);
        BaseSaveControl.SetObj(10, "EnemyBig", "Big guard", new List<float> { 0, 0, 0, 0 });
        BaseSaveControl.CreateObj(10);
        PlayerLoop.Step();
        PanelSelectInstall row = Assert.Single(OpenInstall("Item24", 3));
        InstallModul.instance.Install();
        Assert.True(panel.activeSelf && Cell("InventaryBase_", 3) == "Item24");
        Install(row);
        Assert.Equal(string.Empty, Cell("InventaryBase_", 3));
        Assert.NotNull(Get<Transform>(guard.GetComponent<EnemyController>(), "handRiffle").GetComponentInChildren<MeshRenderer>());
        BaseSave.Load();
        // After the install the gun shows in guard 9's hand, and the base save holds Item24 with
        // its count 13 from cell 3.
        Assert.Equal("Item24 13", BaseInventary.GetInventaryName("InventaryEnemy_9_Gun_0") + " " + BaseInventary.GetInventaryValue("InventaryEnemy_9_Gun_0"));
        NoExceptions();
    }

    [Fact]
    public void ItemCellChoice()
    {
        Launch();
        CellSelectItem[] cells = MoreUIControl.instance.GetComponentsInChildren<CellSelectItem>();
        for (int i = 0; i < 2; i++)
        {
            InventaryControll.SetCell("InventaryBase_", i + 1, "Item5", 3 + i, false);
            cells[i].Set("InventaryBase_", i + 1, "Item5", MainMenu.instance.inventary);
        }
        InventaryItem shown = cells[1].GetComponentInChildren<InventaryItem>();
        // The second cell shows its count 4, and its InventaryItem is disabled.
        Assert.True(Get<Text>(shown, "countText").text == "4" && !shown.enabled);

        cells[0].Click();
        cells[1].Click();
        // Clicking one cell and then another leaves only the latest one selected.
        Assert.True(cells[1].select.activeSelf && !cells[0].select.activeSelf);
    }

    [Fact]
    public void LevelAndAward()
    {
        Launch();
        string id = PlayerSave.GetString("PlayerID");
        int crypto = EncriptValue.GetInt("Crypto");
        int gold = EncriptValue.GetInt("Gold");
        // 294 · 294 = 86436 points. The progress text reads 0/31213, so this score sits exactly at
        // the start of level 6.
        PlayerSave.SetInt("LvlPlayerScore", 294 * 294);
        UIMenu.instance._Start();
        PlayerLoop.Run(2f);
        Assert.True(PlayerSave.GetInt("LevelPlayer") == 6 && On(LvlManager.instance, "panel"));
        Assert.Equal("4582 42", Get<Text>(LvlManager.instance, "crypto").text + " " + Get<Text>(LvlManager.instance, "gold").text);
        // The award of 4582 crypto and 42 gold is added once, and the pending-award flag is
        // cleared.
        Assert.True(EncriptValue.GetInt("Crypto") == crypto + 4582 && EncriptValue.GetInt("Gold") == gold + 42 && PlayerSave.GetInt("PanelAwardNewLevel") == 0);
        Assert.Equal("6 0/31213", UIMenu.instance.lvlPlayerText.text + " " + UIMenu.instance.poitnLvlPlayerText.text);
        Assert.True(Get<GameObject>(LvlManager.instance, "buttonLeague").GetComponent<Button>().interactable);
        // Remove returns true only if the level-up stored InLeague on the server, and the league
        // message confirms the unlock.
        Assert.True(Scene.server.state.Get(id).values.Remove("InLeague"));
        Assert.Equal(LocalizationManager.GetWord("OpenLeague"), PanelOkText());

        PlayerSave.SetInt("LvlPlayerScore", 294 * 294 + 100);
        UIMenu.instance._Start();
        PlayerLoop.Run(2f);
        // 100 more points give no second award, and the bar fills 100 / 31213.
        Assert.Equal(crypto + 4582, EncriptValue.GetInt("Crypto"));
        Assert.Equal(100f / 31213, UIMenu.instance.imgLevel.fillAmount, 5);
        Assert.Equal("100/31213 0", UIMenu.instance.poitnLvlPlayerText.text + " " + Scene.server.state.Get(id).Value("InLeague"));
        NoExceptions();
    }

    [Fact]
    public void PlayerPreview()
    {
        Launch();
        PlayerSave.SetInt("Player_texture_", 3);
        InventaryControll.SetCell("InventaryPlayer_", 5, "Item24", 1, false);

        ControlGame.instance.SetPlayerUI(MainMenu.instance.transform);
        PlayerLoop.Step();
        PlayerUI ui = MainMenu.instance.GetComponentInChildren<PlayerUI>();
        SkinnedMeshRenderer mesh = Get<SkinnedMeshRenderer>(ui, "mesh");
        // The preview's texture is named after the stored texture index.
        Assert.Equal("3", mesh.material.GetTexture("_MainTex").name);
        Assert.NotNull(Get<Transform>(ui, "spawn").GetComponentInChildren<MeshRenderer>());
        ui.UpdateGun();
        PlayerLoop.Step();
        // A gun refresh replaces the shown gun rather than adding a second one.
        Assert.Single(Get<Transform>(ui, "spawn").GetComponentsInChildren<MeshRenderer>());

        ui.Install(2);
        Assert.Equal("2", mesh.material.GetTexture("_MainTex").name);
        PlayerSave.Load();
        // Install both applies texture 2 to the preview and saves it, as the reload shows.
        Assert.Equal(2, PlayerSave.GetInt("Player_texture_"));
    }

    [Fact]
    public void ButtonLayout()
    {
        Launch();
        ScaleButton scale = ScaleButton.instance;
        Slider slider = scale.GetComponent<Slider>();
        Image image = scale.GetComponent<Image>();
        ButtonPosition button = Get<ButtonPosition[]>(SettingButton.instance, "button")[0];
        Assert.False(image.enabled);

        SettingButton.instance.OpenSetting();
        PointerEventData data = new PointerEventData(null) { delta = new Vector2(5, 7) };
        button.OnPointerDown(data);
        // Pressing a layout button in setting mode reveals the scale image and resets the slider
        // to 1.
        Assert.True(image.enabled && slider.value == 1f);
        button.OnDrag(data);
        slider.value = 1.5f;
        scale.OnDrag(data);
        // The slider value of 1.5 scales x and y only, leaving z at 1.
        Assert.Equal(new Vector3(1.5f, 1.5f, 1), button.transform.localScale);
        scale.OnPointerUp(data);
        SettingButton.instance.Save();
        Assert.Equal(LocalizationManager.GetWord("SetinngSave"), PanelOkText());
        PlayerSave.Load();
        // The saved position is the default (10, 20, 0) moved by the drag delta (5, 7).
        Assert.Equal(new Vector3(15, 27, 0), PlayerSave.GetPosition("ButtonPosition_Button0"));
        Assert.Equal(1.5f, PlayerSave.GetPosition("ButtonScale_Button0").x);

        SettingButton.instance.Default();
        Assert.Equal(new Vector3(10, 20, 0), button.transform.localPosition);
        // Default puts back both the position and the saved unit scale.
        Assert.Equal(Vector3.one, PlayerSave.GetPosition("ButtonScale_Button0"));
    }
}
