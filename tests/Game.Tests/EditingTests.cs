/*
 * Drives the example scene end to end in base-editing, camera and path modes, using the test
 * doubles for PlayerLoop, Input and Application. Every test begins with Launch, which builds the
 * menu scene and steps until ControlGame has stopped waiting for the save. Tap turns a world point
 * into a mouse position and sends a down and up click through the follow camera. Box builds tagged
 * collider blocks that serve as obstacles, zones, walls and floors. Get, imported statically from
 * Scene, reads named fields of components throughout.
 */
using System.IO;
using Example;
using static Example.Scene;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EditingTests
{
    static readonly string folder = Path.Combine(Path.GetTempPath(), "editing-tests");

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares positions within 0.01 units and prints both vectors when they differ.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    /// <summary>
    /// The example's start on a fresh folder (a later launch when later is set): before the scene loads,
    /// prepare runs; then the scene builds and runs until the base is loaded and checked.
    /// </summary>
    static void Launch(System.Action prepare = null, bool later = false)
    {
        // A later launch keeps the folder, so it reads what the previous launch saved.
        if (!later && Directory.Exists(folder))
            Directory.Delete(folder, true);
        Scene.Start(folder);
        if (prepare != null)
            prepare();
        Scene.BuildMenuScene();
        // The wait is limited to 10 seconds of loop time. If it fails, the message carries every
        // captured log line.
        Assert.True(PlayerLoop.RunUntil(() => !ControlGame.instance.waitLoadSave, 10), string.Join("\n", Debug.logs));
        // An extra 1.1 seconds lets the scene finish the work it starts right after the save has
        // loaded.
        PlayerLoop.Run(1.1f);
    }

    static GameObject Spawn(string prefab, Vector3 position)
    {
        return Object.Instantiate(RuntimeResources.assets["scene_objs"].LoadAsset<GameObject>(prefab), position, Quaternion.identity);
    }

    static void Tap(Transform button)
    {
        // The button's world position is projected through the main camera, so the click lands on
        // the button whatever the camera's pose.
        Input.mousePosition = UnityEngine.Camera.main.WorldToScreenPoint(button.position);
        FallowCamera.instance.DownClick();
        FallowCamera.instance.UpClick();
    }

    static Color Tint(ObjectImgPosition img)
    {
        // Reads the _TintColor of the selection image's material, which the placement checks set
        // to green or red.
        return Get<GameObject>(img, "img").GetComponent<MeshRenderer>().material.GetColor("_TintColor");
    }

    static GameObject Box(string name, string tag, Vector3 pos, Vector3 size)
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        obj.transform.position = pos;
        obj.AddComponent<BoxCollider>().size = size;
        return obj;
    }

    [Fact]
    public void BaseEditing()
    {
        Launch();
        // The saved turret is found among the loaded base objects by name. Its image component
        // sits on a child, so the parent is the one that is moved.
        ObjectImgPosition turret = BaseSaveSystem.BaseSaveControl.instance.objsBase.Find(o => o.name == "Turret").GetComponentInChildren<ObjectImgPosition>();
        turret.transform.parent.position = new Vector3(1, 0, -1);
        Spawn("barrel_explosion", new Vector3(-1, 0, 1));
        // One step lets the spawned barrel register before edit mode counts objects.
        PlayerLoop.Step();

        MainMenu.instance.ChangeBase();
        Assert.Equal(ControlGame.TypeGame.ChangeBase, ControlGame._typeGame);
        Assert.True(ControlGame.change.activeSelf);
        // Tapping the turret in edit mode is expected to select it, show its image, tint it green
        // and mark the spot as savable.
        Tap(turret.transform);

        Assert.Same(turret, PositionObject.instance.ImgOject());
        Assert.True(Get<GameObject>(turret, "img").activeSelf);
        Assert.Equal(Color.green, Tint(turret));
        Assert.True(turret.saved);

        // An Obstacle-tagged box on the turret's spot turns the tint red and clears saved within
        // 0.1 seconds. Moving the box away restores green after a single step.
        GameObject obstacle = Box("Crate", "Obstacle", new Vector3(1, 0, -1), Vector3.one);
        PlayerLoop.Run(0.1f);
        Assert.Equal(Color.red, Tint(turret));
        Assert.False(turret.saved);
        obstacle.transform.position = new Vector3(8, 0, 8);
        PlayerLoop.Step();
        Assert.Equal(Color.green, Tint(turret));
        Assert.True(turret.saved);
        // A TeleportZone box on the spot also clears saved while gun is set. With gun cleared and
        // the tint reset to green, the same overlap is accepted again.
        Box("Zone", "TeleportZone", new Vector3(1, 0, -1), Vector3.one);
        PlayerLoop.Run(0.1f);
        Assert.False(turret.saved);
        turret.gun = false;
        turret.SetColor(turret._green);
        PlayerLoop.Run(0.1f);
        Assert.True(turret.saved);

        // A zero pan is issued before the counters are read, because the test expects the room UI
        // to be up to date after a camera move.
        FallowCamera.instance.Move(Vector2.zero);
        MaxRoomUI ui = MaxRoomUI.instance;
        // One turret, one barrel and one camera against a limit of three each read "1 / 3".
        Assert.Equal("1 / 3", Get<UnityEngine.UI.Text>(ui, "maxRoomText").text);
        Assert.Equal("1 / 3", ui.maxBarrel.text);
        Assert.Equal("1 / 3", Get<UnityEngine.UI.Text>(ui, "maxCamera").text);
        Assert.False(PositionObject.instance.limitRoom);

        // Three more turrets at x = -1, 0 and 1 make four against the limit of three. That sets
        // limitRoom and makes CheckAllRooms true while the barrel and camera checks stay false.
        for (int i = 0; i < 3; i++)
            Spawn("turret", new Vector3(i - 1, 0, 3));
        PlayerLoop.Step();
        FallowCamera.instance.Move(Vector2.zero);
        Assert.Equal("4 / 3", Get<UnityEngine.UI.Text>(ui, "maxRoomText").text);
        Assert.True(PositionObject.instance.limitRoom);
        Assert.True(ui.CheckAllRooms());
        Assert.False(ui.CheckAllRoomsBarrel());
        Assert.False(ui.CheckAllRoomsCamera());
    }

    [Fact]
    public void GhostCameraSnapsToTheNearestWall()
    {
        Launch();
        MainMenu.instance.ChangeBase();
        // Walls stand at x = 3, x = -8, z = 6 and z = -7. The untagged rug gives the ghost
        // something to overlap that is not a wall.
        Box("Wall", "Untagged", new Vector3(3, 1, 0), new Vector3(0.2f, 3, 10)).layer = LayerMask.NameToLayer("Wall");
        Box("Wall", "Untagged", new Vector3(-8, 1, 0), new Vector3(0.2f, 3, 10)).layer = LayerMask.NameToLayer("Wall");
        Box("Wall", "Untagged", new Vector3(0, 1, 6), new Vector3(10, 3, 0.2f)).layer = LayerMask.NameToLayer("Wall");
        Box("Wall", "Untagged", new Vector3(0, 1, -7), new Vector3(10, 3, 0.2f)).layer = LayerMask.NameToLayer("Wall");
        Box("Floor", "Floor", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20)).layer = LayerMask.NameToLayer("Floor");
        Box("Rug", "Untagged", new Vector3(0, 0.05f, 0), new Vector3(2, 0.1f, 2));
        ObjectImgPosition ghost = Get<ObjectImgPosition>(CreateFurniture.instance, "ghost");
        ghost.transform.parent.gameObject.SetActive(true);
        PlayerLoop.Run(0.2f);
        Assert.Same(ghost, CreateFurniture.instance.ImgGhost());
        Assert.True(ghost.line.enabled);
        // After activation the ghost is expected to be savable and turned to 90 degrees, and the
        // second step checks that the rotation holds.
        ghost.Active(true);
        PlayerLoop.Step();
        Assert.True(ghost.saved);
        Assert.Equal(90f, ghost.transform.parent.eulerAngles.y, 1);
        PlayerLoop.Step();
        Assert.Equal(90f, ghost.transform.parent.eulerAngles.y, 1);

        ghost.SetPosCamera();

        // From the origin the wall at x = 3 is the nearest (3 against 6, 7 and 8). Its 0.2-thick
        // box has its face at 2.9, where the ghost snaps.
        Near(new Vector3(2.9f, 0, 0), ghost.transform.parent.position);
        Assert.False(ghost.line.enabled);
    }

    [Fact]
    public void Camera()
    {
        Launch(() =>
        {
            // Stored before the scene builds, so the camera starts framed on the console at (10,
            // 0, 20).
            PlayerSave.SetPosition("PosControlConsole", new Vector3(10, 0, 20));
            PlayerSave.SetInt("MouseCamera", 1);
        });
        FallowCamera cam = FallowCamera.instance;
        Transform target = Get<Transform>(cam, "playerTarget");
        Near(new Vector3(14, 10, 14), cam.transform.position);
        // The starting pose has the camera at (14, 10, 14) with a pitch of 50 degrees.
        Assert.Equal(50f, cam.transform.eulerAngles.x, 3);

        // MenuFind's move: the offset of follow mode, then the height forced to distance.
        cam.SetMoveCamera(new Vector3(2, 0, 2));
        // 6.428 is 10 · cos 50°, with a height of 10 and a pitch of 50 degrees, so the target lies
        // that far behind the requested z.
        Near(new Vector3(2, 10, 2 - 6.428f), target.position);
        PlayerLoop.Run(2f);

        // Menu taps: the console opens its menu, a turret its info panel.
        GameObject turret = BaseSaveSystem.BaseSaveControl.instance.objsBase.Find(o => o.name == "Turret").gameObject;
        Tap(ControlConsole.instance.transform.Find("ButtonConsole"));
        Assert.True(Get<GameObject>(ControlConsoleMenu.instance, "panel").activeSelf);
        // The console tap turns camera movement off, and the flag is restored by hand so the
        // turret tap is taken.
        Assert.False(FallowCamera.move);
        FallowCamera.move = true;
        Tap(turret.transform.Find("TurretButton"));
        Assert.True(Get<GameObject>(MoreUIControl.instance, "panel").activeSelf);
        GameObject far = Spawn("turret", new Vector3(200, 0, 200));
        // The far turret is brought into view first so that its button can be tapped. The info
        // panel must then point at that turret's ObjBase.
        cam.SetMoveCamera(far.transform.position);
        PlayerLoop.Run(2f);
        Tap(far.transform.Find("TurretButton"));
        Assert.Same(far.GetComponent<BaseSaveSystem.ObjBase>(), Get<BaseSaveSystem.ObjBase>(MoreUIControl.instance, "objBase"));

        // Editor orbit: one scroll step turns 2 * 50 degrees a second around the point 10 ahead.
        Vector3 pivot = target.position + target.forward * 10;
        Application.isEditor = true;
        Input.mouseScrollDelta = new Vector2(0, 1);
        // 0.1 seconds at 2 · 50 degrees per second gives the 10 degrees of yaw asserted below. The
        // point 10 ahead stays fixed.
        PlayerLoop.Step(0.1f);
        Input.mouseScrollDelta = Vector2.zero;
        Application.isEditor = false;
        Assert.Equal(10f, cam.transform.eulerAngles.y, 2);
        Assert.Equal(0f, Vector3.Distance(pivot, cam.transform.position + cam.transform.forward * 10), 2);

        // Pan: the target stays inside the border, at height distance.
        cam.Move(new Vector2(-100, -100));
        // A pan far past the border leaves the target clamped at (20, 10, 20).
        Near(new Vector3(20, 10, 20), target.position);
    }

    [Fact]
    public void CameraFollowsThePlayerAndTheDrone()
    {
        Launch();
        // The second launch keeps the first one's save and starts in game mode with a drone in
        // player cell 4.
        Launch(() =>
        {
            ControlGame._typeGame = ControlGame.TypeGame.Game;
            InventaryControll.SetCell("InventaryPlayer_", 4, "Drone1", 1, false);
        }, true);
        FallowCamera cam = FallowCamera.instance;
        Transform player = PlayerController.instance.myTransform;
        Near(new Vector3(-3, 0.05f, -3), player.position);
        PlayerLoop.Run(2f);
        // 7.66 above the ground and 6.43 behind the player.
        Near(new Vector3(-3, 7.66f, -3 - 6.43f), cam.transform.position);
        Assert.True(PlayerController.instance.listener.enabled);

        cam.target = DroneController.instance.myTransform;
        DroneController.instance.myTransform.position = new Vector3(4, 0.9f, 2);
        PlayerLoop.Run(2f);
        Near(new Vector3(4, 7.66f, 2 - 6.43f), cam.transform.position);
        // The audio listener follows the camera target, moving from the player to the drone.
        Assert.False(PlayerController.instance.listener.enabled);
        Assert.True(DroneController.instance.listener.enabled);

        // The tutorial's finger move stays within radiusGrenade + 1 of the player.
        cam.target = player;
        cam.finger = cam.fingerMove = true;
        PlayerController.instance.radiusGrenade = 4;
        cam.StartMove();
        cam.MoveLevel(new Vector2(-100, 100));
        // With radiusGrenade 4 the limit is 5 per axis, so from the player at (-3, -3) the finger
        // target clamps to x = -3 + 5 = 2 and z = -3 - 5 = -8, at height 10.
        Near(new Vector3(2, 10, -8), Get<Transform>(cam, "fingerTarget").position);
    }

    [Fact]
    public void PathCheck()
    {
        Launch();
        Assert.True(PathToTarget.instance.CheckPath());

        NavMeshData mesh = ControlGame.instance.surfaces[0].navMeshData;
        // Without nav mesh data the path check fails. The mesh is put back afterwards so the rest
        // of the test runs on a complete scene.
        ControlGame.instance.surfaces[0].navMeshData = null;
        Assert.False(PathToTarget.instance.CheckPath());
        ControlGame.instance.surfaces[0].navMeshData = mesh;

        BaseSaveSystem.BaseSaveControl.DestroyObj(ControlGame.instance.controlConsole.gameObject);
        PlayerLoop.Step();
        // With the console destroyed the path check fails, and one step later no NavMeshAgent
        // remains in the scene.
        Assert.False(PathToTarget.instance.CheckPath());
        PlayerLoop.Step();
        Assert.Empty(Object.FindObjectsOfType<NavMeshAgent>());
        // A fresh launch restores the console, so only the teleport's removal explains the last
        // failure.
        Launch();
        BaseSaveSystem.BaseSaveControl.DestroyObj(ControlGame.instance.teleport.gameObject);
        PlayerLoop.Step();
        Assert.False(PathToTarget.instance.CheckPath());
    }
}
