/*
 * Drives scene startup for a base game. Awake picks the mode (menu, base editing, attack, base
 * test or watching) and writes first-run save values. Start then loads the saved base, either
 * locally or from cloud data. Loading moves through callbacks: the loaders get ClearAllList and
 * EndLoadObstacle. EndLoadObstacle starts BuildMesh, which loads each open room's sub-scene, adds
 * the map and bakes the NavMesh. The bake passes EndLoadObject on as its callback. EndLoadObject
 * turns on the mode's UI root, spawns the player and drone, opens doors and fades the loading
 * canvas. The Set* methods fill the public registries that AboutBase counts and EndLoadObject
 * walks.
 */
using BaseSaveSystem;
using NetworkAsync.Alliance;
using NetworkAsync.Profile;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Analytics;

public class ControlGame : MonoBehaviour
{
    /// <summary>
    /// Assigned first thing in Awake, even in test scenes; EndLoadObject reaches the door list
    /// through it, so it must point at the live component.
    /// </summary>
    public static ControlGame instance;
    public bool testScene;
    /// <summary>
    /// The mode decides which UI root _start activates and which load path Start takes; Game and
    /// TestBase are treated the same almost everywhere.
    /// </summary>
    public enum TypeGame { Menu = 0, ChangeBase = 1, Game = 2, TestBase = 3, WatchBase = 4 };
    /// <summary>
    /// Copied into the static _typeGame only when editor is true; otherwise _typeGame keeps the
    /// value it had before this scene loaded.
    /// </summary>
    [SerializeField] TypeGame typeGame;
    public static TypeGame _typeGame;
    /// <summary>
    /// Copied to the static miniGame in every Awake. When it is set, Start loads no base and
    /// BuildNavMesh does nothing.
    /// </summary>
    [SerializeField] bool _miniGame;
    public static bool miniGame;
    
    [SerializeField] GameObject mapPathEnemy;
    [SerializeField] GameObject mapBase;

    [HeaderAttribute("Only editor")]
    [SerializeField] Material[] materialScene;
    /// <summary>
    /// Awake forces this to false outside the editor, so editor-only local loading never runs in a
    /// build.
    /// </summary>
    public bool editor = true;
    [SerializeField] GameObject fakeFloor;

    public static int cell = 6;
    public static int cellVip = 8;

    /// <summary>
    /// The static UI roots are resolved in Start only while null. Unity's null check treats a
    /// destroyed object as null, so a root is looked up again after its object is gone.
    /// </summary>
    public static GameObject menu;
    public static GameObject game;
    public static GameObject change;
    public static GameObject watch;
    public static GameObject canvasLoadLevel;
    GameObject player;
    GameObject drone;

    /// <summary>
    /// Only surfaces[0] is baked and checked, so the list needs at least one entry.
    /// </summary>
    public List<NavMeshSurface> surfaces;
    /// <summary>
    /// Becomes true once a bake yields NavMesh data; in menu mode SmothCanvas needs it together
    /// with loadServer before fading.
    /// </summary>
    private bool buildMesh;

    [HideInInspector]
    public bool loadServer;
    public List<EnemyController> enemyController = new List<EnemyController>();
    [HideInInspector]
    public List<Generator> generator = new List<Generator>();
    [HideInInspector]
    public ControlConsole controlConsole;
    [HideInInspector]
    public Laboratory laboratory;
    [HideInInspector]
    public BaseDrones baseDrones;
    [HideInInspector]
    public List<ControlConsole> cc_list = new List<ControlConsole>();
    [HideInInspector]
    public ConsoleCamera consoleCamera;
    [HideInInspector]
    public List<ConsoleCamera> consoleCameraList = new List<ConsoleCamera>();
    public BaseObject baseObject;
    public List<Door> door = new List<Door>();
    [HideInInspector]
    public List<CameraEnemy> camEnemy = new List<CameraEnemy>();
    [HideInInspector]
    public List<Laser> laser = new List<Laser>();
    [HideInInspector]
    public List<Turret> turret = new List<Turret>();
    [HideInInspector]
    public List<ServerEnemy> server = new List<ServerEnemy>();
    [HideInInspector]
    public List<Velcro> velcro = new List<Velcro>();
    [HideInInspector]
    public List<Pillar> pillar = new List<Pillar>();
    [HideInInspector]
    public List<Barrel> barrel = new List<Barrel>();
    [HideInInspector]
    public List<ObjectImgPosition> objsPos = new List<ObjectImgPosition>();
    [HideInInspector]
    public Teleport teleport;

    private float attempts = 10f;
    private float chance = 5f;

    private int current = 0;

    public static GameObject playerUIobj;

    GameObject consoleGame;

    [HideInInspector]
    public bool waitLoadSave = true;

    private void Awake()
    {
        instance = this;

        if (testScene)
            return;

        LoadGame.load = false;

        if (Application.isEditor)
        {
            if (editor)
            {
                LoadCanvas load = new LoadCanvas();
                load.Create();
                ServerData.secretKey = "YOUR_SECRET_KEY";
            }
        }
        else
        {
            editor = false;
        }

        // Only an editor run takes the inspector mode; in a build the mode comes from the static
        // value.
        if(editor)
            _typeGame = typeGame;

        miniGame = _miniGame;

        // An active tutorial forces Game mode and skips all first-run seeding below.
        if (TutorialGame.Tutorial.Check())
        {
            _typeGame = TypeGame.Game;
        }
        else
        {
            // Room_0 doubles as the first-run marker: the starting resources are written once, and
            // Room_0 = 1 both opens the first room and blocks a rerun.
            if (PlayerSave.GetInt("Room_0") == 0)
            {
                PlayerSave.SetInt("CryptoItemValue", 16);
                PlayerSave.SetInt("InfoItemValue", 25);
                PlayerSave.SetInt("Energy", 20);
                PlayerSave.SetInt("MaxEnergy", 20);
                PlayerSave.SetInt("EnergyGuard", 3);
                PlayerSave.SetInt("Room_0", 1);
                PlayerSave.Save();
            }

            // The first base save runs once per install; the flag is set afterwards, so the save
            // is attempted again on the next launch if the app quits before that.
            if (PlayerSave.GetInt("NewSaveBase") == 0)
            {
                // SetInstance runs before SaveFirst; debug runs skip the save but still set the
                // flag.
                GetComponent<BaseSaveControl>().SetInstance();

                if (!LoadGame.debug) GetComponent<BaseSaveControl>().SaveFirst();

                PlayerSave.SetInt("NewSaveBase", 1, true);
            }
        }

    }

    /// <summary>
    /// Runs as a coroutine, so the steps below are spread over several frames and the delays add up
    /// to at least one second.
    /// </summary>
    IEnumerator Start()
    {
        if (testScene)
            yield break;

        if (Application.isEditor)
        {
            // Each scene material gets its shader by name again from Shader.Find; when the name
            // does not resolve, the material keeps the shader it has.
            foreach (Material m in materialScene)
            {
                string shaderName = m.shader.name;
                Shader shader = Shader.Find(shaderName);
                if (shader != null)
                {
                    m.shader = shader;
                }
            }
        }

        // The level controller starts before the UI roots are looked up, for attack and test modes
        // only.
        if (_typeGame == TypeGame.Game || _typeGame == TypeGame.TestBase)
        {
            GameControllInLevel.instance._Start();
        }


        // The fake floor stays visible while loading and is hidden in _build right after the bake.
        if (fakeFloor != null) fakeFloor.SetActive(true);

        if (_typeGame == TypeGame.Menu)
        {
            ProfilePlayer.GetAllData();
        }

        // Each root is the parent of a singleton (the WatchBase object itself), so those
        // singletons must exist by this point.
        if (menu == null)
        {
            menu = MainMenu.instance.transform.parent.gameObject;
        }

        if (change == null)
        {
            change = PositionObject.instance.transform.parent.gameObject;
        }

        if (game == null)
        {
            game = LevelMenu.instance.transform.parent.gameObject;
        }

        if (watch == null)
        {
            watch = WatchBase.instance.gameObject;
        }

        // Load decisions wait until the end of the first frame, after the other objects in the
        // scene have had their Start calls.
        yield return new WaitForEndOfFrame();

        // Mini games load nothing. Editor runs load locally. Debug builds always load cloud data.
        // Other builds choose by mode.
        if (!miniGame)
        {
            if (!editor)
            {
                if (!LoadGame.debug)
                {
                    if (_typeGame == TypeGame.Menu || _typeGame == TypeGame.ChangeBase)
                    {
                        // Both own-base modes reset the profile first, then load either the local
                        // first-run base or the cloud base.
                        ProfileBase.SetDefault();

                        //При первом запуске игры проходит локальная (Первичная) загрульзка базы
                        if (PlayerSave.GetInt("LoadBaseStart") == 0)
                        {
                            // Room 0 is marked open in both the base store and the player store
                            // before the first local save.
                            BaseSave.SetInt("Room_" + 0, 1);
                            PlayerSave.SetInt("Room_" + 0, 1);
                            PlayerSave.SetInt("NewBaseOpenRoom", 1, true);

                            // The first argument is always true inside this branch. Rooms() adds
                            // one digit per room, e.g. "100" for three rooms with only room 0
                            // open, and AboutBase() adds the object counts.
                            BaseSaveControl.Save(_typeGame == TypeGame.Menu || _typeGame == TypeGame.ChangeBase, Rooms(), AboutBase(), ControlConsole.instance.transform);

                            // A 0.2 s pause separates the first local save from loading it back.
                            yield return new WaitForSeconds(0.2f);

                            BaseSaveControl.Load(() => ClearAllList(), () => EndLoadObstacle());
                        }
                        else
                        {
                            BaseSaveControl.LoadAsync(ProfileBase.cloudData, () => ClearAllList(), () => EndLoadObstacle());
                        }

                        // Cleared after the load call has been made, so nothing after this sees an
                        // enemy id in these modes.
                        ProfileBase.idEnemy = string.Empty;
                    }
                    else if (_typeGame == TypeGame.Game)
                    {
                        ProfileBase.SetDefault();

                        // An attack outside both tutorials loads the cloud base. Inside a tutorial
                        // nothing is loaded, and the NavMesh is baked straight from the scene.
                        if (!TutorialGame.Tutorial.Check() && !TutorialGame.Tutorial.MiniTutorial())
                        {
                            BaseSaveControl.LoadAsync(ProfileBase.cloudData, () => ClearAllList(), () => EndLoadObstacle());
                            Analytics.CustomEvent("Level: Attack", new Dictionary<string, object>());
                        }
                        else
                        {
                            BuildNavMesh();
                        }
                    }
                    else if (_typeGame == TypeGame.TestBase)
                    {
                        // A base that was never loaded at start comes from local save. Otherwise
                        // both branches make the same cloud load and differ only in the analytics
                        // event and the log.
                        if(PlayerSave.GetInt("LoadBaseStart") == 0)
                        {
                            BaseSaveControl.Load(() => ClearAllList(), () => EndLoadObstacle());
                        }
                        else
                        {
                            if (ProfileBase.idTestBase == string.Empty)
                            {
                                BaseSaveControl.LoadAsync(ProfileBase.cloudData, () => ClearAllList(), () => EndLoadObstacle());
                                Analytics.CustomEvent("Level: Test base", new Dictionary<string, object>());
                                Debug.Log("My base test ");
                            }
                            else
                            {
                                BaseSaveControl.LoadAsync(ProfileBase.cloudData, () => ClearAllList(), () => EndLoadObstacle());
                                Analytics.CustomEvent("Level: Test base friend", new Dictionary<string, object>());
                                Debug.Log("the base test Friend");
                            }
                        }

                        ProfileBase.idEnemy = string.Empty;
                    }

                    // WatchBase is not part of the chain above, so it is handled by its own check
                    // here.
                    if (_typeGame == TypeGame.WatchBase) BaseSaveControl.LoadAsync(ProfileBase.cloudData, () => ClearAllList(), () => EndLoadObstacle());
                }
                else
                {
                    // Debug builds take the cloud path for every mode, including Menu.
                    BaseSaveControl.LoadAsync(ProfileBase.cloudData, () => ClearAllList(), () => EndLoadObstacle());
                }
            }
            else
            {
                // A tutorial in the editor gets no base load here, so no rooms open and nothing is
                // baked from this branch.
                if (!TutorialGame.Tutorial.Check())
                {
                    BaseSaveControl.Load(() => ClearAllList(), () => EndLoadObstacle());
                }
            }
        }
        else if(_typeGame == TypeGame.Game || _typeGame == TypeGame.TestBase)
        {
            // A mini game in attack or test mode only raises the teleport shield; no rooms,
            // NavMesh or player are set up here.
            Teleport.instance.SetShield(true);
        }

        if (LoadGame.debug)
        {
            // In debug the base store is saved right after the loads start, without waiting for
            // them to finish.
            BaseSave.Save();
            Debug.Log("Base save in debug");
        }

        // The hacking systems start in attack and test modes even in a mini game.
        if (_typeGame == TypeGame.Game || _typeGame == TypeGame.TestBase)
        {
            Hacking.instance._Start();
            CanvasFallow.instance.ClearCanvas();
            HackingGameController.instance._Start();
        }

        yield return new WaitForSeconds(1f);
        // One second later, outside tutorial and mini game, the furniture check runs and an
        // achievement is reported.
        if (!TutorialGame.Tutorial.Check() && !miniGame)
        {
            PositionObject.instance.CheckAllFurnitures();
            GPGModule.SetAchivement("ACHIEVEMENT_ID_PLACEHOLDER", 1);
        }
            
    }

    /// <summary>
    /// The loaders call this back when obstacles are in place. Normal play opens rooms, which leads
    /// on to the bake and EndLoadObject. The mini tutorial skips rooms and the bake and finishes at
    /// once. Full tutorial and mini game do nothing here.
    /// </summary>
    public void EndLoadObstacle()
    {
        if (!TutorialGame.Tutorial.Check() && !miniGame && !TutorialGame.Tutorial.MiniTutorial())
        {
            OpenRooms();
        }

        if (TutorialGame.Tutorial.MiniTutorial())
        {
            EndLoadObject();
        }
    }

    public void OpenRooms()
    {
        StartCoroutine(BuildMesh());
    }

    /// <summary>
    /// Each open room loads additively as "Sub{n}_{i}"; e.g. Scene_3 with rooms 0 and 2 open loads
    /// Sub3_0 and Sub3_2. The loads are spaced 0.1 s apart but never awaited, and the bake follows
    /// after the 0.5 s delay in _build.
    /// </summary>
    IEnumerator BuildMesh()
    {
        for (int i = 0; i < baseObject.listMaxRoom.Length; i++)
        {
            bool open = (BaseSave.GetInt("Room_" + i) == 1);
            if (open)
            {
                SceneManager.LoadSceneAsync("Sub" + NameSub() + "_" + i, LoadSceneMode.Additive);
                yield return new WaitForSeconds(.1f);
            }
        }

        if (_typeGame == TypeGame.Game || _typeGame == TypeGame.TestBase)
        {
            // The map is instantiated at most once per component, from the maps bundle as Map_{n}.
            if (mapBase == null)
            {
                mapBase = Instantiate(RuntimeResources.assets["maps"].LoadAsset<GameObject>("Map_" + NameSub()));
            }
        }
        
        BuildNavMesh();
    }

    /// <summary>
    /// Turns Scene_0 through Scene_10 into their number; any other name comes back unchanged, e.g.
    /// "Lobby" gives sub-scenes named "SubLobby_0".
    /// </summary>
    string NameSub()
    {
        string nameSubScene = SceneManager.GetActiveScene().name;
        if (nameSubScene == "Scene_0")
        {
            nameSubScene = "0";
        }
        if (nameSubScene == "Scene_1")
        {
            nameSubScene = "1";
        }
        if (nameSubScene == "Scene_2")
        {
            nameSubScene = "2";
        }
        if (nameSubScene == "Scene_3")
        {
            nameSubScene = "3";
        }
        if (nameSubScene == "Scene_4")
        {
            nameSubScene = "4";
        }
        if (nameSubScene == "Scene_5")
        {
            nameSubScene = "5";
        }
        if (nameSubScene == "Scene_6")
        {
            nameSubScene = "6";
        }
        if (nameSubScene == "Scene_7")
        {
            nameSubScene = "7";
        }
        if (nameSubScene == "Scene_8")
        {
            nameSubScene = "8";
        }
        if (nameSubScene == "Scene_9")
        {
            nameSubScene = "9";
        }
        if (nameSubScene == "Scene_10")
        {
            nameSubScene = "10";
        }

        return nameSubScene;
    }

    /// <summary>
    /// In a mini game this does nothing, so this path never reaches EndLoadObject.
    /// </summary>
    public void BuildNavMesh()
    {
        if (!miniGame)
            StartCoroutine(_build());
    }

    /// <summary>
    /// After 0.5 s the first surface is baked in place, then EndLoadObject goes to EndBuildNavMesh
    /// as its callback; the fake floor is hidden only after the bake.
    /// </summary>
    IEnumerator _build()
    {
        yield return new WaitForSeconds(0.5f);
        surfaces[0].BuildNavMesh();
        BaseSaveControl.EndBuildNavMesh(ProfileBase.cloudData, () => EndLoadObject());

        if (fakeFloor != null) fakeFloor.SetActive(false);

        // In the editor, one second later, shaders are assigned again by name on renderers,
        // projectors and particle renderers. FindObjectsOfTypeAll also returns inactive objects
        // and assets. Each object's failure, such as a missing material, is caught on its own so
        // the loop goes on.
        if (Application.isEditor)
        {
            yield return new WaitForSeconds(1f);
            Renderer[] renderList = Resources.FindObjectsOfTypeAll(typeof(Renderer)) as Renderer[];

            foreach (Renderer r in renderList)
            {
                try
                {
                    string shaderName = r.sharedMaterial.shader.name;
                    Shader shader = Shader.Find(shaderName);
                    if (shader != null)
                    {
                        r.sharedMaterial.shader = shader;
                    }
                }
                catch { }
            }

            Projector[] projList = Resources.FindObjectsOfTypeAll(typeof(Projector)) as Projector[];
            foreach (Projector p in projList)
            {
                try
                {
                    string shaderName = p.material.shader.name;
                    Shader shader = Shader.Find(shaderName);
                    if (shader != null)
                    {
                        p.material.shader = shader;
                    }
                    else
                    {
                        Debug.Log("unable to refresh shader: " + shaderName + " in material " + p.name);
                    }
                }
                catch { }
            }

            ParticleSystemRenderer[] partList = Resources.FindObjectsOfTypeAll(typeof(ParticleSystemRenderer)) as ParticleSystemRenderer[];
            foreach (ParticleSystemRenderer r in partList)
            {
                try
                {
                    string shaderName = r.sharedMaterial.shader.name;
                    Shader shader = Shader.Find(shaderName);
                    if (shader != null)
                    {
                        r.sharedMaterial.shader = shader;
                    }
                    else
                    {
                        Debug.Log("unable to refresh shader: " + shaderName + " in material " + r.name);
                    }
                }
                catch { }
            }
        }
        
    }

    /// <summary>
    /// The last load stage. It activates the mode's UI root and preloads assets. In attack and test
    /// modes it turns off this object's AudioListener, spawns the drone and player and starts the
    /// camera and level UI. It then checks the bake, updates the map and doors, and starts every
    /// door.
    /// </summary>
    public void EndLoadObject()
    {
        _start();
        AssetGPULoader.PreLoadObject(null);

        if (_typeGame == TypeGame.Game || _typeGame == TypeGame.TestBase)
        {
            GetComponent<AudioListener>().enabled = false;

            if (drone == null)
            {
                // The drone is spawned only if inventory slot 4 holds an item; its prefab is
                // "drone_" plus the lowercased name mapped from that item.
                if(InventaryControll.GetCellName("InventaryPlayer_", 4) != string.Empty)
                {
                    // The drone appears 0.5 units along z from the teleport, at height 0.91.
                    Vector3 pos = new Vector3(Teleport.instance.transform.position.x, 0.91f, Teleport.instance.transform.position.z + 0.5f);
                    drone = Instantiate(RuntimeResources.assets["drones"].LoadAsset<GameObject>("drone_" + BaseDronesUI.instance.GetNameFromItem(InventaryControll.GetCellName("InventaryPlayer_", 4)).ToLower()), pos, Quaternion.identity);
                }
            }

            // Both spawns are skipped when the object already exists, so a repeated call adds no
            // second player or drone.
            if (player == null)
            {
                Vector3 pos = new Vector3();
                pos.x = Teleport.instance.transform.position.x;
                pos.y = 0.05f;
                pos.z = Teleport.instance.transform.position.z;
                player = Instantiate(RuntimeResources.assets["scene_objs"].LoadAsset<GameObject>("player"), pos, Quaternion.identity);
            }
            FallowCamera.instance._Start();
            LevelMenu.instance._Start();
            LevelUI.instance._Start();
        }

        // A bake counts as successful when navMeshData is set. On failure the shield stays as it
        // was, the loading canvas is not faded and waitLoadSave stays true.
        if (surfaces[0].navMeshData != null)
        {
            Debug.Log("Build nav mesh: Succesful");
            Teleport.instance.SetShield(true);
            buildMesh = true;
            SmothCanvas();
            waitLoadSave = false;
        }
        else
        {
            Debug.Log("Build nav mesh: don`t baked");
        }

        DecalController.instance.LoadDecals();

        // For each room, the map marker follows its open state (only when a map exists). Doors in
        // open rooms are marked not closed, and doors in other rooms keep their state.
        if (!TutorialGame.Tutorial.Check() && !miniGame && !TutorialGame.Tutorial.MiniTutorial())
        {
            for (int i = 0; i < baseObject.listMaxRoom.Length; i++)
            {
                bool open = (BaseSave.GetInt("Room_" + i) == 1);
                if (_typeGame == TypeGame.Game || _typeGame == TypeGame.TestBase)
                {
                    if(mapBase != null)
                        MapController.instance.SetActiveRooms(i, open);
                }

                if (open)
                {
                    for (int x = 0; x < door.Count; x++)
                    {
                        if (door[x].room == i)
                        {
                            door[x].close = false;
                        }
                    }
                }
            }
        }

        if (TutorialGame.Tutorial.Check())
        {
            // Tutorial doors all get a fixed 4.
            for (int i = 0; i < instance.door.Count; i++)
            {
                instance.door[i]._Start(4f);
            }
        }
        else
        {
            for (int i = 0; i < instance.door.Count; i++)
            {
                // Outside tutorial each door gets the ControlConsole "Door" improvement step at
                // the level stored at param index 1 of the console's saved object; this needs
                // ControlConsole.instance with an ObjBase.
                instance.door[i]._Start(Improvement.GetValue("ControlConsole", "Door", (int)BaseSaveControl.GetParam(ControlConsole.instance.gameObject.GetComponent<ObjBase>().id)[1], "step"));
            }
        }
    }

    /// <summary>
    /// Attack, test and watch modes fade at once. Menu fades only once the bake has succeeded and
    /// loadServer is set. ChangeBase never fades from here. When the static canvas is missing, the
    /// first SmothCanvas found in the scene is used.
    /// </summary>
    public void SmothCanvas()
    {
        if (_typeGame == TypeGame.Game || _typeGame == TypeGame.TestBase || _typeGame == TypeGame.WatchBase)
        {
            if (canvasLoadLevel != null)
            {
                canvasLoadLevel.GetComponent<SmothCanvas>().SetActive(true);
            }
            else
            {
                Debug.Log("SmothCanvas: NULL");
                SmothCanvas sc = FindObjectOfType<SmothCanvas>();
                if (sc != null)
                {
                    sc.SetActive(true);
                }
            }
        }

        if (_typeGame == TypeGame.Menu)
        {
            if (buildMesh && buildMesh && loadServer)
            {
                if (canvasLoadLevel != null)
                {
                    canvasLoadLevel.GetComponent<SmothCanvas>().SetActive(true);
                }
                else
                {
                    Debug.Log("SmothCanvas: NULL");
                    SmothCanvas sc = FindObjectOfType<SmothCanvas>();
                    if (sc != null)
                    {
                        sc.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Comma-joined counts in a fixed order: enemies, turrets, cameras, lasers, velcro, pillars,
    /// e.g. "3,2,1,0,0,4". Generators, servers, barrels and doors are not counted.
    /// </summary>
    public string AboutBase()
    {
        string about = instance.enemyController.Count + "," + instance.turret.Count + "," + instance.camEnemy.Count + "," + instance.laser.Count + "," + instance.velcro.Count + "," + instance.pillar.Count;
        return about;
    }

    /// <summary>
    /// Each of the four roots follows the mode, with Game and TestBase sharing the game root; all
    /// four must already be set by Start. Menu mode also starts its menu systems, and Purhaser
    /// starts in every mode.
    /// </summary>
    void _start()
    {
        menu.SetActive(_typeGame == TypeGame.Menu);
        game.SetActive(_typeGame == TypeGame.Game || _typeGame == TypeGame.TestBase);
        change.SetActive(_typeGame == TypeGame.ChangeBase);
        watch.SetActive(_typeGame == TypeGame.WatchBase);
        if(mapBase != null)
            mapBase.SetActive(_typeGame == TypeGame.Game || _typeGame == TypeGame.TestBase);

        if(!TutorialGame.Tutorial.MiniTutorial())
        {
            // The enemy path map is shown only in ChangeBase and is left untouched during the mini
            // tutorial.
            mapPathEnemy.SetActive(_typeGame == TypeGame.ChangeBase);

        }
            

        if (_typeGame == TypeGame.Menu)
        {
            Vip.instance._Start();
            if (DrawningCard.instance.GetLearnName() != string.Empty) DrawningCard.openPanelFinish = true;
            Shield.instance._Start();
            UIMenu.instance._Start();
            TranscriptInfo.instance._Start();
            TutorialMainMenu.instance._Start();
            Alliance.GetMyInvite(false);
            Improvement.instance._Start();
            FindEnemy.instance._Start();
            ManagerNotifications._Start();
        }

        Purhaser.instance._Start();
    }

    /// <summary>
    /// Adds each room's saved value as text in room order, e.g. rooms 0 and 1 open and room 2
    /// closed give "110".
    /// </summary>
    public string Rooms()
    {
        string rooms = string.Empty;
        for (int i = 0; i < baseObject.listMaxRoom.Length; i++)
        {
            rooms = rooms + BaseSave.GetInt("Room_" + i);
        }
        return rooms;
    }

    /// <summary>
    /// Switches mode at runtime and applies the mode's visibility again; it does not load or bake
    /// anything.
    /// </summary>
    public void Type(TypeGame _type)
    {
        _typeGame = _type;
        _start();
    }

    /// <summary>
    /// Returns to the menu; when the furniture minigame was open, the main menu data is fetched
    /// again before the flag is cleared.
    /// </summary>
    public void CloseChange()
    {
        Type(TypeGame.Menu);
        if (CreateFurniture.instance.openMinig)
        {
            MainMenu.instance.GetAllData();
        }
        CreateFurniture.instance.openMinig = false;
        PositionObject.instance.EnableButtonObjects(false);
    }

    public void SetEnemyController(EnemyController enemy)
    {
        enemyController.Add(enemy);
    }

    public void SetGenerator(Generator value)
    {
        generator.Add(value);
    }

    public void SetControlConsole(ControlConsole value)
    {
        controlConsole = value;
    }

    public void SetCC(ControlConsole value)
    {
        cc_list.Add(value);
    }

    /// <summary>
    /// Keeps the latest console camera as the current one and also adds it to the list.
    /// </summary>
    public void SetConsoleCamera(ConsoleCamera value)
    {
        consoleCamera = value;
        consoleCameraList.Add(value);
    }

    public void SetBaseObject(BaseObject value)
    {
    }

    public void SetDoor(Door value)
    {
        door.Add(value);
    }

    public void SetCamera(CameraEnemy value)
    {
        camEnemy.Add(value);
    }

    public void SetLaser(Laser value)
    {
        laser.Add(value);
    }

    public void SetTurret(Turret value)
    {
        turret.Add(value);
    }

    public void SetServer(ServerEnemy value)
    {
        server.Add(value);
    }

    public void SetVelcro(Velcro value)
    {
        velcro.Add(value);
    }

    public void SetPillar(Pillar value)
    {
        pillar.Add(value);
    }

    public void SetBarrel(Barrel value)
    {
        barrel.Add(value);
    }

    public void SetObjImgPos(ObjectImgPosition value)
    {
        objsPos.Add(value);
    }

    public void SetBaseDrones(BaseDrones value)
    {
        baseDrones = value;
    }

    public void SetLaboratory(Laboratory value)
    {
        laboratory = value;
    }

    /// <summary>
    /// Empties the registries before a base is loaded again. The door and barrel lists and the
    /// single-object fields are not cleared here.
    /// </summary>
    public void ClearAllList()
    {
        enemyController.Clear();
        generator.Clear();
        camEnemy.Clear();
        laser.Clear();
        turret.Clear();
        server.Clear();
        velcro.Clear();
        objsPos.Clear();
        pillar.Clear();
        cc_list.Clear();
    }

    /// <summary>
    /// The static reference always points at the newest PlayerUI made under the given parent.
    /// </summary>
    public void SetPlayerUI(Transform _parent)
    {
        playerUIobj = Instantiate(RuntimeResources.Load("UI/ModelUI/PlayerUI"), _parent);
        playerUIobj.name = "PlayerUI";
    }

    /// <summary>
    /// The object is destroyed but the field is kept; Unity's null check then reports it as null.
    /// </summary>
    public void PlayerUIDestroy()
    {
        if (playerUIobj != null)
        {
            Destroy(playerUIobj);
        }
    }
}
