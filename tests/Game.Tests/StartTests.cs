/*
 * Tests that the example scene saves the base on first launch and loads it back, and that a later
 * launch restores a moved object from the saved data. Each test starts the scene on its own
 * temporary folder, then runs Launch until the loading canvas is hidden and LoadBaseStart reads 1.
 * It then checks the save file, player prefs, server state, placed objects and UI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BaseSaveSystem;
using BaseSaveSystem.Class;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : IDisposable
{
    /// <summary>
    /// A new Guid per test instance gives each test its own save folder, so saves never leak
    /// between tests.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Runs after each test: stops the scene, then deletes the folder and everything in it.
    /// </summary>
    public void Dispose()
    {
        Example.Scene.Stop();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// The object list is copied before loading so tests can later check that these originals were
    /// destroyed. The loop gets at most 10 seconds to finish.
    /// </summary>
    static List<ObjBase> Launch()
    {
        Example.Scene.BuildMenuScene();
        List<ObjBase> sceneObjects = new List<ObjBase>(BaseSaveControl.instance.objsBase);
        Assert.True(PlayerLoop.RunUntil(() => !ControlGame.canvasLoadLevel.activeSelf && PlayerSave.GetInt("LoadBaseStart", false) == 1, 10f));
        return sceneObjects;
    }

    /// <summary>
    /// Vector3 formats with two decimals, which is the form the expected strings use.
    /// </summary>
    static string[] Placed()
    {
        return BaseSaveControl.instance.objsBase.Select(o => o.name + " " + o.id + " " + o.transform.position).ToArray();
    }

    [Fact]
    public void FirstLaunchSavesTheBaseLoadsItBackAndOpensTheMenu()
    {
        Example.Scene.Start(folder);
        Assert.Equal(0, PlayerSave.GetInt("LoadBaseStart", false));

        List<ObjBase> sceneObjects = Launch();

        Assert.True(File.Exists(Path.Combine(folder, "saveBase.dat")));
        Assert.Equal(16, PlayerSave.GetInt("CryptoItemValue"));
        Assert.Equal(1, PlayerSave.GetInt("NewSaveBase"));
        // Unity's == reports destroyed objects as null.
        Assert.All(sceneObjects, o => Assert.True(o == null));
        Assert.Equal(new[] { "ControlConsole 0 (2.00, 0.00, 2.00)", "Teleport 1 (-3.00, 0.00, -3.00)", "Turret 2 (3.00, 0.00, -2.00)", "Camera 3 (-2.00, 2.50, 3.00)" }, Placed());
        lock (Example.Scene.server.state)
        {
            Assert.Equal("1000000000", Example.Scene.server.state.Get(PlayerSave.GetString("PlayerID")).rooms);
            Assert.DoesNotContain(string.Empty, Example.Scene.server.state.players.Keys);
        }
        Assert.Equal(new List<string> { "Sub0_0" }, SceneManager.loadedScenes);
        Assert.Equal(0, ControlGame.instance.baseObject.listMaxRoom[0].id);
        Assert.NotNull(ControlGame.instance.surfaces[0].navMeshData);
        Assert.False(ControlGame.instance.door[0].close);
        Assert.True(ControlGame.menu.activeSelf);
        Assert.False(ControlGame.game.activeSelf || ControlGame.change.activeSelf || ControlGame.watch.activeSelf);
        Assert.True(ControlGame.instance.loadServer);
        Assert.False(ControlGame.instance.waitLoadSave);
    }

    [Fact]
    public void LaterLaunchLoadsTheBaseFromCloudDataWhereItWasSaved()
    {
        Example.Scene.Start(folder);
        Launch();
        GameObject turret = BaseSaveControl.instance.objsBase.First(o => o.name == "Turret").gameObject;
        turret.transform.position = new Vector3(4, 0, -1);
        BaseSaveControl.Save(true, ControlGame.instance.Rooms(), ControlGame.instance.AboutBase(), ControlConsole.instance.transform);
        // One second of loop time lets the save complete before the restart.
        PlayerLoop.Run(1f);

        // Restarting on the same folder keeps LoadBaseStart at 1, so this launch takes the load
        // path.
        Example.Scene.Start(folder);
        Assert.Equal(1, PlayerSave.GetInt("LoadBaseStart", false));
        List<ObjBase> sceneObjects = Launch();

        Assert.Equal(File.ReadAllBytes(BaseSaveFile.saveFile), ProfileBase.cloudData);
        Assert.All(sceneObjects, o => Assert.True(o == null));
        Assert.Equal(new[] { "ControlConsole 0 (2.00, 0.00, 2.00)", "Teleport 1 (-3.00, 0.00, -3.00)", "Turret 2 (4.00, 0.00, -1.00)", "Camera 3 (-2.00, 2.50, 3.00)" }, Placed());
        Assert.Equal("0,1,1,0,0,0", ControlGame.instance.AboutBase());
        Assert.True(ControlGame.menu.activeSelf);
        Assert.False(ControlGame.instance.waitLoadSave);
    }
}
