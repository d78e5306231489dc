/*
 * Drives the game's attack flow end to end under xUnit. Each test seeds another player's base into
 * the save system, stores that save base64-encoded as player "E" on Scene.server, rebuilds the
 * menu scene and steps frames until loading settles. From there the tests call game methods
 * directly and advance time with PlayerLoop.Run, Step and RunUntil, checking positions, flags and
 * UI fill amounts. Much of the game state is static, so LaunchMenu wipes the save folder first,
 * and Dispose stops the scene after each test; AssemblyInfo turns off parallel test runs for the
 * same reason.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BaseSaveSystem;
using BaseSaveSystem.Class;
using Example;
using static Example.Scene;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Scene = Example.Scene;
using NetworkAsync.Profile;
using Xunit;

public class AttackTests : System.IDisposable
{
    public void Dispose()
    {
        // xUnit disposes the class instance after each test, so the running scene is torn down
        // before the next test starts.
        Scene.Stop();
    }

    /// <summary>
    /// One save root shared by every test; LaunchMenu deletes it so saves from an earlier test
    /// cannot leak in.
    /// </summary>
    static readonly string folder = Path.Combine(Path.GetTempPath(), "attack-tests");
    /// <summary>
    /// Room 1's door, made by StartAttack while the attack load runs; only Room_0 is opened in the
    /// save, so Attack expects this one closed.
    /// </summary>
    static Door closedDoor;

    /// <summary>
    /// Registers a base object with the save control and stores its in-scene flag and position
    /// under keys made of name plus id, e.g. "Enemy2pos"; param becomes the object's float
    /// parameter list.
    /// </summary>
    static void Obj(int id, string name, Vector3 pos, params float[] param)
    {
        BaseSaveControl.SetObj(id, name, name, new List<float>(param));
        BaseSave.SetInt(name + id + "inScene", 1);
        BaseSave.SetPosition(name + id + "pos", pos);
    }

    /// <summary>
    /// The example's menu scene, with another player's base on the server stand-in (console with door level 2,
    /// teleport, two guards, room 0 open); runs until the player's own base has loaded.
    /// </summary>
    static void LaunchMenu(bool drone = false, bool armed = false)
    {
        // Starts from an empty save folder, so the base written below is the only save data.
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
        Scene.Start(folder);
        // Clears the static shadow-score tally so the SoundWave test counts only its own score.
        ScoreLevelCount(true);

        Obj(0, "ControlConsole", new Vector3(6, 0, 6), 0, 2, 0, 0);
        Obj(1, "Teleport", new Vector3(0, 0, -10));
        Obj(2, "Enemy", new Vector3(5, 0, 15), 0, 0, 0, 0);
        Obj(3, "Enemy", new Vector3(-5, 0, 15), 0, 0, 0, 0);
        // Only the Guards test arms the base, through the inventory key that names id 2, the guard
        // placed at (5, 0, 15).
        if (armed)
            BaseInventary.SetInventary("InventaryEnemy_2_Gun_0", "Gun1", 1);
        BaseSave.SetInt("Room_0", 1);
        // Set to 3, the last id handed to Obj above.
        BaseSave.SetInt("BaseObjCurrentId", 3);
        BaseSave.Save();
        // The save just written becomes player "E"'s base on the server; the state object is
        // locked while its player table changes.
        lock (Scene.server.state)
            Scene.server.state.players["E"] = new GameServer.Player { id = "E", name = "Eve", baseData = System.Convert.ToBase64String(File.ReadAllBytes(BaseSaveFile.saveFile)) };
        // Removing the file and resetting the in-memory data before LoadData keeps the enemy base
        // out of the player's own save; TestAndWatchFromTheProfile later checks that the player's
        // own base shows its console at (2, 0, 2).
        File.Delete(BaseSaveFile.saveFile);
        BaseSaveFile.dataPlayer = new BaseSaveFile.DataPlayer();
        BaseSaveFile.LoadData();

        // Gun1 goes in player cell 5, and Drone1 in cell 4 when drone is set; Attack expects the
        // drone to spawn from it.
        InventaryControll.SetCell("InventaryPlayer_", 5, "Gun1", 1, false);
        if (drone)
            InventaryControll.SetCell("InventaryPlayer_", 4, "Drone1", 1, false);
        Scene.BuildMenuScene();
        // RunUntil gives false if the condition has not held within the limit, so a stalled load
        // fails the assert instead of hanging.
        Assert.True(PlayerLoop.RunUntil(() => ControlGame.instance.loadServer && !ControlGame.instance.waitLoadSave, 10));
    }

    /// <summary>
    /// The attack on that base from the find panel's attack button, once the panel has found and downloaded it;
    /// runs until the load has ended.
    /// </summary>
    static void StartAttack(bool drone = false, bool armed = false, bool wait = true)
    {
        LaunchMenu(drone, armed);
        FindEnemy.instance.OpenPanelFind();
        // Waits until the find panel has chosen the seeded base and finished downloading it.
        Assert.True(PlayerLoop.RunUntil(() => ProfileBase.idEnemy == "E" && !ProfileBase.load, 10));
        FindEnemy.instance.Attack();
        // One frame starts the attack's scene load; the last two loads must be "load" then
        // "Scene_0", with game type Game.
        PlayerLoop.Step();
        Assert.Equal("load Scene_0 Game", string.Join(" ", SceneManager.loadedScenes.GetRange(SceneManager.loadedScenes.Count - 2, 2)) + " " + ControlGame._typeGame);
        // Fill comes from Example.Scene through the using static import.
        closedDoor = new GameObject("DoorRoom1").AddComponent<Door>();
        closedDoor.room = 1;
        Fill(closedDoor);

        // Attack passes wait: false so it can watch the guards appear before the load ends.
        if (wait)
            Assert.True(PlayerLoop.RunUntil(() => !ControlGame.instance.waitLoadSave, 10));
    }

    /// <summary>
    /// What Placed must give for the enemy base, in save order, with Vector3.ToString's two
    /// decimals, e.g. "Teleport (0.00, 0.00, -10.00)".
    /// </summary>
    static readonly string[] placedEnemyBase = new[] { "ControlConsole (6.00, 0.00, 6.00)", "Teleport (0.00, 0.00, -10.00)", "Enemy (5.00, 0.00, 15.00)", "Enemy (-5.00, 0.00, 15.00)" };

    static string[] Placed()
    {
        // Each loaded base object as its name and world position, in objsBase order.
        return BaseSaveControl.instance.objsBase.ConvertAll(o => o.name + " " + o.transform.position).ToArray();
    }

    static List<EnemyController> Enemies()
    {
        // The tests rely on this order: [0] is the guard at (5, 0, 15), [1] the one at (-5, 0,
        // 15).
        return GameControllInLevel.instance.enemyController;
    }

    static void Stick(float x, float y)
    {
        // Sends a joystick drag to screen position (x * 100, y * 100); Stick(1, 0) drags to (100,
        // 0).
        Joystik.instance.OnDrag(new PointerEventData(null) { position = new Vector2(x * 100, y * 100) });
    }

    static int ScoreLevelCount(bool clear)
    {
        // Reads ScoreLevel's private static shadowScore dictionary by reflection; without a
        // SoundWave entry, TryGetValue leaves count at 0.
        Dictionary<ScoreLevel.TypeShadowScore, int> score = (Dictionary<ScoreLevel.TypeShadowScore, int>)typeof(ScoreLevel)
            .GetField("shadowScore", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        if (clear)
            score.Clear();
        int count;
        score.TryGetValue(ScoreLevel.TypeShadowScore.SoundWave, out count);
        return count;
    }

    [Fact]
    public void Attack()
    {
        StartAttack(drone: true, wait: false);
        // Guards must exist within 10 s and the nav mesh be built, then the load must end within
        // one more second.
        Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<EnemyController>() != null, 10));
        Assert.NotNull(ControlGame.instance.surfaces[0].navMeshData);
        Assert.True(PlayerLoop.RunUntil(() => !ControlGame.instance.waitLoadSave, 1));

        Assert.True(ControlGame.game.activeSelf);
        Assert.False(ControlGame.menu.activeSelf);
        // The player spawns at the teleport (0, 0, -10), raised 0.05; the drone sits 0.91 up and
        // 0.5 further along z.
        Assert.Equal(new Vector3(0, 0.05f, -10), PlayerController.instance.transform.position);
        Assert.Equal(new Vector3(0, 0.91f, -9.5f), DroneController.instance.transform.position);
        Assert.Equal("drone_1(Clone)", DroneController.instance.name);
        Assert.Same(PlayerController.instance.myTransform, FallowCamera.instance.target);
        Assert.Equal(2, Enemies().Count);
        Assert.Equal(placedEnemyBase, Placed());
        Assert.False(Get<GameObject>(LevelMenu.instance, "panelLose").activeSelf);

        // Room 0 was opened in the save, so its door is open and its leaf hidden.
        Door door = ControlGame.instance.door.Find(d => d.room == 0);
        GameObject leaf = Get<GameObject>(door, "door");
        Assert.False(door.close);
        Assert.True(closedDoor.close);
        Assert.False(leaf.activeSelf);
        // The leaf is still hidden at 5.8 s and shown by 6.1 s, so it must appear inside that 0.3
        // s window; by then room 1's leaf shows too.
        PlayerLoop.Run(5.8f);
        Assert.False(leaf.activeSelf);
        PlayerLoop.Run(0.3f);
        Assert.True(leaf.activeSelf);
        Assert.True(Get<GameObject>(closedDoor, "door").activeSelf);
    }

    [Theory]
    [InlineData(ControlGame.TypeGame.TestBase)]
    [InlineData(ControlGame.TypeGame.WatchBase)]
    public void TestAndWatchFromTheProfile(ControlGame.TypeGame mode)
    {
        LaunchMenu();
        ProfilePlayerUI ui = ProfilePlayerUI.instance;
        NetworkAsync.Alliance.AllianceControll.instance.OpenProfilePlayer("E");
        // Waits for the profile panel of player "E" to open.
        Assert.True(PlayerLoop.RunUntil(() => Get<GameObject>(ui, "panel").activeSelf, 10));
        if (mode == ControlGame.TypeGame.TestBase)
            ui.TestBase();
        else
            ui.WatchBase();

        // Both modes load the enemy base with its two guards.
        Assert.True(PlayerLoop.RunUntil(() => ControlGame.instance.enemyController.Count == 2 && !ControlGame.instance.waitLoadSave, 10));
        Assert.Equal(mode, ControlGame._typeGame);
        Assert.Equal(placedEnemyBase, Placed());
        // Only TestBase spawns a player, and only WatchBase shows the watch view.
        Assert.Equal(mode == ControlGame.TypeGame.TestBase, PlayerController.instance != null);
        Assert.Equal(mode == ControlGame.TypeGame.WatchBase, ControlGame.watch.activeSelf);

        // Going back to the menu loads the player's own base: no guards, and the first object is
        // the player's console at (2, 0, 2), not the enemy's at (6, 0, 6).
        MainMenu.instance.StartScene("Scene_0", ControlGame.TypeGame.Menu);
        Assert.True(PlayerLoop.RunUntil(() => ControlGame.instance.enemyController.Count == 0 && !ControlGame.instance.waitLoadSave, 10));
        Assert.Equal("ControlConsole (2.00, 0.00, 2.00)", Placed()[0]);
    }

    [Fact]
    public void Player()
    {
        StartAttack();
        PlayerController player = PlayerController.instance;
        foreach (EnemyController guard in Enemies())
            guard.gameObject.SetActive(false);
        PlayerLoop.Run(0.5f);

        Stick(1, 0);
        Vector3 dir = Joystik.InputJoystik(false);
        PlayerLoop.Run(1f);
        // After one second the player must face within 10 degrees of the stick's direction.
        Assert.True(Vector3.Angle(player.transform.forward, dir) < 10);
        player.SetGun();
        Assert.True(player.haveGun);
        Vector3 start = player.transform.position;
        PlayerLoop.Run(1f);
        // With the gun held, one second of running covers about 4 units (3.8 to 4.2).
        Assert.InRange(Vector3.Distance(start, player.transform.position), 3.8f, 4.2f);

        // The speed limit is still off after 19.5 s of running since the drag and on by 20.5 s;
        // limited, the player covers 1.7 to 1.9 units a second.
        PlayerLoop.Run(17.5f);
        Assert.False(player.limitSpeed);
        PlayerLoop.Run(1f);
        Assert.True(player.limitSpeed);
        start = player.transform.position;
        PlayerLoop.Run(1f);
        Assert.InRange(Vector3.Distance(start, player.transform.position), 1.7f, 1.9f);
        // Released, the stick lets imgFilledWalk refill: in one second it must rise by 1.2/20 to
        // 1.4/20, i.e. 0.06 to 0.07.
        Joystik.instance.OnPointerUp(null);
        float fill = Get<UnityEngine.UI.Image>(LevelUI.instance, "imgFilledWalk").fillAmount;
        PlayerLoop.Run(1f);
        Assert.InRange(Get<UnityEngine.UI.Image>(LevelUI.instance, "imgFilledWalk").fillAmount - fill, 1.2f / 20, 1.4f / 20);
        // CreateGun here leaves the player without a gun and the animator on root motion.
        player.CreateGun();
        Assert.False(player.haveGun);
        Assert.True(player.GetComponent<Animator>().applyRootMotion);

        player.OpenThrow(true, 0);
        player.Throw();
        // The thrown grenade must appear within 2 s, and the throw state is cleared at once.
        Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<Grenade>() != null, 2));
        Assert.False(player.currentThrow);

        // Two Item5 in cell 2: Invisible uses one, and invisibility must end by itself within 11
        // s.
        InventaryControll.SetCell("InventaryPlayer_", 2, "Item5", 2, false);
        player.Invisible();
        Assert.True(player._invisible);
        Assert.Equal(1, InventaryControll.GetCellValue("InventaryPlayer_", 2));
        Assert.True(PlayerLoop.RunUntil(() => !player._invisible, 11));

        player.SetWalk();
        Assert.False(player.runing);
        Assert.Same(LevelUI.instance.spriteWalk[1], LevelUI.instance.imgWalk.sprite);
        EnemyController target = Enemies()[0];
        target.gameObject.SetActive(true);
        // One unit behind the guard, against its forward, and 0.05 up, so the guard becomes the
        // target within a second and the attack button shows.
        player.transform.position = target.transform.position - target.transform.forward + Vector3.up * 0.05f;
        Assert.True(PlayerLoop.RunUntil(() => player.target == target.transform, 1));
        Assert.True(LevelUI.instance.buttonAttack.activeSelf);
        // The attack disables the guard and frees its first ragdoll bone from kinematic control.
        player.Attack(0);
        Assert.False(target.enabled);
        Assert.False(target.GetComponent<RagdollManager>().list[0].GetComponent<Rigidbody>().isKinematic);
        PlayerLoop.Run(0.2f);
        // Dragging pulls that bone to the player's arm and joins it with a SpringJoint.
        player.DragBody();
        PlayerLoop.Run(0.2f);
        Assert.Equal(Get<Transform>(player, "arm").position, target.GetComponent<RagdollManager>().list[0].transform.position);
        Assert.Same(target.GetComponent<RagdollManager>().list[0].GetComponent<Rigidbody>(), Object.FindObjectOfType<SpringJoint>().connectedBody);

        // PlayerLive takes damage: 50 from full leaves the bar at 0.5, and 60 more kills, which
        // shows the lose panel and frees the player's capsule body.
        player.PlayerLive(50);
        Assert.Equal(0.5f, LevelUI.instance.playerLiveImg.fillAmount, 3);
        player.PlayerLive(60);
        Assert.False(player.enabled);
        Assert.True(Get<GameObject>(LevelMenu.instance, "panelLose").activeSelf);
        Assert.False(Get<CapsuleCollider[]>(player, "capsule")[0].GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Guards()
    {
        StartAttack(armed: true);
        PlayerController player = PlayerController.instance;
        EnemyController a = Enemies()[0], b = Enemies()[1];
        Transform p1 = new GameObject("P1").transform, p2 = new GameObject("P2").transform;
        p1.position = new Vector3(-15, 0, 15);
        p2.position = new Vector3(-15, 0, 25);
        // Guard b patrols with type 2 between P1 and P2: after 1.2 s its agent heads for P1, then
        // for P2 within 10 s.
        b.typePatrol = 2;
        b.pathPoints = new List<Transform> { p1, p2 };
        PlayerLoop.Run(1.2f);
        Assert.Equal(p1.position, b.ai.agent.destination);
        Assert.True(PlayerLoop.RunUntil(() => b.ai.agent.destination == p2.position, 10));

        InventaryControll.SetCell("InventaryPlayer_", 2, "Item5", 1, false);
        // Invisible with one Item5, the player stands 5 units ahead of guard a (z 20 against a's z
        // 15), and a must not see it.
        player.Invisible();
        player.transform.position = new Vector3(5, 0.05f, 20);
        PlayerLoop.Run(0.5f);
        Assert.False(a.ai.seeTarget);
        // After this second call only the wall at z 17.5, between a and the player, keeps a blind;
        // hiding the wall lets a see within 0.2 s.
        player.Invisible();
        GameObject wall = new GameObject("Wall");
        wall.layer = LayerMask.NameToLayer("Wall");
        wall.transform.position = new Vector3(5, 1, 17.5f);
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.5f);
        PlayerLoop.Run(0.5f);
        Assert.False(a.ai.seeTarget);

        wall.SetActive(false);
        PlayerLoop.Run(0.2f);
        Assert.True(a.ai.seeTarget);
        // Guard b gets the player's position even though only a sees it.
        Assert.Equal(player.transform.position, b.ai.targetPosition);
        // The alarm rises between 1.3 and 1.7 s after a first sees the player, for both guards,
        // and the armed guard has hurt the player by then.
        PlayerLoop.Run(1.1f);
        Assert.False(a.ai.alarm);
        PlayerLoop.Run(0.4f);
        Assert.True(a.ai.alarm);
        Assert.True(b.ai.alarm);
        Assert.True(LevelUI.instance.playerLiveImg.fillAmount < 0.9f);
    }

    [Fact]
    public void GuardsLoseAnInvisiblePlayerAndKeepTheirPost()
    {
        StartAttack();
        PlayerController player = PlayerController.instance;
        EnemyController a = Enemies()[0], b = Enemies()[1];
        // b gets the command (1, 0, 1); the test later expects b to keep heading for its post at
        // (-5, 0.1, 15).
        b.ai.SetCommand(1, 0, 1);
        GameObject wall = new GameObject("Wall");
        wall.layer = LayerMask.NameToLayer("Wall");
        // A wall along x = 0 from z 12.5 to 22.5 stands between guard a at x 5 and guard b at x
        // -5, so b cannot see the player on a's side.
        wall.transform.position = new Vector3(0, 1, 17.5f);
        wall.AddComponent<BoxCollider>().size = new Vector3(0.5f, 4, 10);
        PlayerLoop.Run(1.2f);

        player.transform.position = new Vector3(5, 0.05f, 16);
        PlayerLoop.Run(0.2f);
        Assert.True(a.ai.seeTarget);
        InventaryControll.SetCell("InventaryPlayer_", 2, "Item5", 1, false);
        // Invisibility makes a lose sight within 0.2 s.
        player.Invisible();
        PlayerLoop.Run(0.2f);
        Assert.False(a.ai.seeTarget);

        // Made visible again at z 20, the player raises a's alarm within 3 s, while b behind the
        // wall sees nothing and keeps its post.
        player.Invisible();
        player.transform.position = new Vector3(5, 0.05f, 20);
        Assert.True(PlayerLoop.RunUntil(() => a.ai.alarm, 3));
        Assert.False(b.ai.seeTarget);
        Assert.Equal(new Vector3(-5, 0.1f, 15), b.ai.agent.destination);

        // With the player deactivated, the guards' code must log no exception within 0.2 s.
        player.gameObject.SetActive(false);
        PlayerLoop.Run(0.2f);
        Assert.DoesNotContain(Debug.logs, l => l.Contains("Exception"));
    }

    [Fact]
    public void SoundWave()
    {
        StartAttack();
        PlayerController player = PlayerController.instance;
        EnemyController a = Enemies()[0];
        PlayerLoop.Run(1.2f);
        // Thrown from (5, 0.05, 9), the sound wave centres at (5, 0.05, 17), 8 units on along z
        // and 2 past guard a.
        player.transform.position = new Vector3(5, 0.05f, 9);
        player.OpenThrow(true, 0);
        player.Throw();
        Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<ProjectorSound>() != null, 3));
        Projector wave = Object.FindObjectOfType<Projector>();
        Vector3 centre = new Vector3(5, 0.05f, 17);
        Assert.Equal(centre, wave.transform.position);
        // a's last point becomes the wave centre raised 0.1.
        Assert.True(PlayerLoop.RunUntil(() => a.ai.lastPoint == centre + Vector3.up * 0.1f, 1));
        // The wave grows to 4.5 and adds a SoundWave score, shrinks from the next frame and hides
        // within 2 s; then a targets (5, 0.1, 15), its post raised 0.1.
        Assert.True(PlayerLoop.RunUntil(() => wave.orthographicSize >= 4.5f, 3));
        Assert.True(ScoreLevelCount(false) > 0);
        PlayerLoop.Step();
        Assert.True(wave.orthographicSize < 4.5f);
        Assert.True(PlayerLoop.RunUntil(() => !wave.gameObject.activeSelf, 2));
        Assert.True(PlayerLoop.RunUntil(() => a.ai.targetPosition == new Vector3(5, 0.1f, 15), 6));
    }

    [Fact]
    public void Ragdoll()
    {
        StartAttack();
        RagdollManager ragdoll = Enemies()[0].GetComponent<RagdollManager>();
        // After one frame the bones are kinematic until StartRagdoll frees them.
        PlayerLoop.Step();
        Rigidbody bone = ragdoll.list[0].GetComponent<Rigidbody>();
        Assert.True(bone.isKinematic);
        ragdoll.StartRagdoll();
        Assert.False(bone.isKinematic);
        Transform arm = new GameObject("Arm").transform;
        arm.position = new Vector3(1, 1, 1);
        // Two drags with the arm moved in between must leave one SpringJoint, at the arm's latest
        // position and joined to the bone, with the ragdoll's drag on the bone.
        ragdoll.DragBody(arm, bone);
        arm.position = new Vector3(2, 1, 1);
        ragdoll.DragBody(arm, bone);
        PlayerLoop.Step();
        SpringJoint spring = Assert.Single(Object.FindObjectsOfType<SpringJoint>());
        Assert.Equal(arm.position, spring.transform.position);
        Assert.Same(bone, spring.connectedBody);
        Assert.Equal(ragdoll.drag, bone.drag);
        // An upward force gives the bone an upward velocity at once.
        ragdoll.AddForce(Vector3.up * 100);
        Assert.True(bone.velocity.y > 0);
    }

    [Fact]
    public void Spawn()
    {
        StartAttack();
        Renderer renderer = Get<Renderer>(PlayerController.instance, "_renderer");
        // The player's renderer and the joystick background stay hidden in the first frame and
        // both show by 0.15 s.
        Assert.False(renderer.enabled);
        PlayerLoop.Step();
        Assert.False(Joystik.instance.bgCircle.gameObject.activeSelf);
        Assert.False(renderer.enabled);
        PlayerLoop.Run(0.15f);
        Assert.True(renderer.enabled);
        Assert.True(Joystik.instance.bgCircle.gameObject.activeSelf);
    }
}
