/*
 * Exercises the base save system's static state: objects registered by id, ids handed out as free,
 * per-object values, and the round trip through the save file. Each test starts with Clean so that
 * no state leaks from an earlier test. ForgetMemory replaces only the in-memory data and leaves
 * the file alone. After it, anything a test reads must have come back from disk through
 * BaseSave.Load or BaseSaveFile.LoadFile.
 */
using System.Collections.Generic;
using System.IO;
using BaseSaveSystem;
using BaseSaveSystem.Class;
using UnityEngine;
using Xunit;

public class BaseSaveTests
{
    static void Clean()
    {
        // The loop is reset first, so coroutines queued by an earlier test cannot run during this
        // one.
        PlayerLoop.Reset();
        string folder = Path.Combine(Path.GetTempPath(), "base-save-tests");
        Directory.CreateDirectory(folder);
        // The persistent path and the file path are both redirected to the temp folder before
        // Delete runs, so the delete and the later loads only ever touch the test's own file.
        Application.persistentDataPath = folder;
        BaseSaveFile.saveFile = Path.Combine(folder, "saveBase.dat");
        // The file is removed before LoadData, so the reload starts from an empty store rather
        // than from an earlier test's save.
        BaseSaveFile.Delete();
        BaseSaveFile.dataPlayer = new BaseSaveFile.DataPlayer();
        BaseSaveFile.LoadData();
        // The prefab cache is static and would otherwise keep prefabs registered by another test.
        BaseSaveControl.prefabsResources.Clear();
    }

    static void ForgetMemory()
    {
        BaseSaveFile.dataPlayer = new BaseSaveFile.DataPlayer();
        BaseSaveFile.LoadData();
    }

    [Fact]
    public void ObjectsSurviveTheFileAndFreeIdsAreReused()
    {
        Clean();
        // Ids 0 and 1 are taken and the current id is 1, so the next id is expected to be 2 for
        // both the free-id and current-id queries.
        BaseSaveControl.SetObj(0, "Turret", "Turret", new List<float> { 1, 2, 3, 4 });
        BaseSaveControl.SetObj(1, "Camera", "Camera", new List<float> { 5, 6, 7, 8 });
        BaseSave.SetInt("BaseObjCurrentId", 1);
        Assert.Equal(2, BaseSaveControl.GetFreeId());
        Assert.Equal(2, BaseSaveControl.GetCurrentId());

        // Once id 0 is removed it becomes a gap below the current id, and GetFreeId hands that gap
        // out again (0) instead of 2.
        BaseSaveControl.RemoveObj(0, "Turret");
        Assert.Equal(0, BaseSaveControl.GetFreeId());
        BaseSaveControl.SetWarehouse(7, 1, false);
        BaseSave.Save();

        ForgetMemory();
        // An empty name here proves the Camera entry now lives only in the file.
        Assert.Equal(string.Empty, BaseSaveControl.GetNamePrefab(1));
        BaseSave.Load();

        Assert.Equal("Camera", BaseSaveControl.GetNamePrefab(1));
        Assert.Equal("Camera", BaseSaveControl.GetName(1));
        Assert.Equal(new List<float> { 5, 6, 7, 8 }, BaseSaveControl.GetParam(1));
        // The removed id reads back with an empty parameter list, the warehouse value comes back
        // as the string "1", and an object never marked in scene reads false.
        Assert.Empty(BaseSaveControl.GetParam(0));
        Assert.Equal("1", BaseSaveControl.GetWarehouse(7));
        Assert.Equal(0, BaseSaveControl.GetFreeId());
        Assert.False(BaseSaveControl.GetInScene(1));
    }

    [Fact]
    public void ObjBaseComesBackWhereItWasSaved()
    {
        Clean();
        GameObject turret = new GameObject("Turret");
        ObjBase obj = turret.AddComponent<ObjBase>();
        obj.id = "3";
        turret.transform.position = new Vector3(1, 2, 3);
        turret.transform.rotation = Quaternion.Euler(0, 90, 0);
        obj.Save();
        BaseSaveFile.SaveFile();

        ForgetMemory();
        // The transform is zeroed before loading, so the asserts can pass only if Load restores
        // the saved pose.
        turret.transform.position = Vector3.zero;
        turret.transform.rotation = Quaternion.identity;
        BaseSaveFile.LoadFile();
        obj.Load();

        Assert.Equal(new Vector3(1, 2, 3), turret.transform.position);
        Assert.Equal(90f, turret.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void LoadInstantiatesSavedObjectsFromTheirPrefabs()
    {
        Clean();
        GameObject prefab = new GameObject("Turret");
        prefab.SetActive(false);
        prefab.AddComponent<ObjBase>();
        AssetBundle.Register("scene_objs", "turret", prefab);
        BaseSaveControl control = new GameObject("Control").AddComponent<BaseSaveControl>();

        BaseSaveControl.SetObj(0, "Turret", "Turret", new List<float> { 0, 0, 0, 0 });
        // Per-object keys are the name followed by the id and a suffix, so "Turret" with id 0
        // gives "Turret0inScene" and "Turret0pos".
        BaseSave.SetInt("Turret0inScene", 1);
        BaseSave.SetPosition("Turret0pos", new Vector3(4, 0, 6));
        BaseSave.Save();
        ForgetMemory();

        bool ended = false;
        // A single loop step is enough for the load to instantiate the saved object and invoke the
        // second callback.
        BaseSaveControl.Load(() => { }, () => ended = true);
        PlayerLoop.Step();

        Assert.True(ended);
        ObjBase loaded = Assert.Single(control.objsBase);
        Assert.Equal("Turret", loaded.name);
        Assert.Equal("0", loaded.id);
        Assert.Equal(new Vector3(4, 0, 6), loaded.transform.position);
        // CreateObj returns null while id 0 is marked in scene. After DestroyObj clears that mark,
        // it creates the object again.
        Assert.Null(BaseSaveControl.CreateObj(0));

        BaseSaveControl.DestroyObj(loaded.gameObject);
        Assert.False(BaseSaveControl.GetInScene(0));
        Assert.NotNull(BaseSaveControl.CreateObj(0));
    }
}
