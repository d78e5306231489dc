/*
 * Keeps the player's base as numbered object records in BaseSave and mirrors them in the scene.
 * Each id has a prefab name under "namePrefab_"+id and further entries keyed by prefab name plus
 * id, while BaseObjCurrentId holds the highest id issued; every load loop walks ids 0 through that
 * value. Loads read the records from the local file or from cloud bytes, destroy the registered
 * objects and instantiate every id flagged in scene. ObjBase instances register in objsBase from
 * Start, and the Save methods write them back before storing locally and uploading to the cloud.
 * Most setters reuse the rooms and about text remembered from the last Save.
 */
using BaseSaveSystem;
using BaseSaveSystem.Class;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using TutorialGame;

namespace BaseSaveSystem
{

    public class BaseSaveControl : MonoBehaviour
    {

        /// <summary>
        /// Used only in log text here; prefabs are loaded from RuntimeResources.
        /// </summary>
        public static string parentFolder = "SceneObjs/";

        /// <summary>
        /// Awake overwrites this unconditionally, so the most recently awoken BaseSaveControl wins,
        /// while SetInstance only fills it when it is empty. Every static method below dereferences
        /// it.
        /// </summary>
        public static BaseSaveControl instance;


        /// <summary>
        /// Static cache keyed by the name passed in; it outlives scene changes and also stores null
        /// for names that have no asset.
        /// </summary>
        public static Dictionary<string, GameObject> prefabsResources = new Dictionary<string, GameObject>();


        public static string[] namePrefabs = { "Barrel_Explosion", "BaseDrones", "Camera", "CameraConsole", "ControlConsole", "Enemy", "Generator", "Laboratory", "Laser", "Pillar", "Server", "Teleport", "Turret", "Velcro", "TurretLaser", "EnemyBig" };

        /// <summary>
        /// Filled by ObjBase.Start through SetObjBase. Entries compare equal to null once their
        /// objects are destroyed, which is why the loops test for null.
        /// </summary>
        public List<ObjBase> objsBase = new List<ObjBase>();

        private void Awake()
        {
            instance = this;
        }

        public void SetInstance()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        public static void SetObjBase(ObjBase value)
        {
            instance.objsBase.Add(value);
        }

        /// <summary>
        /// Remembered by both Save overloads so that SetObj, SetName, SetParam and SetWarehouse can
        /// trigger a full save without being given the text. They stay null until the first Save
        /// made in Menu or ChangeBase.
        /// </summary>
        private static string _rooms;
        private static string _about;

        /// <summary>
        /// Does nothing outside Menu and ChangeBase. With save false, only rooms and about are
        /// remembered. Objects must write their positions into BaseSave before BaseSave.Save runs,
        /// and the console position must reach PlayerSave before PlayerSave.Save. The cloud uploads
        /// come last.
        /// </summary>
        public static void Save(bool save, string rooms, string about, Transform console)
        {
            if (ControlGame._typeGame == ControlGame.TypeGame.Menu || ControlGame._typeGame == ControlGame.TypeGame.ChangeBase)
            {
                _rooms = rooms;
                _about = about;
                if (save)
                {
                    for (int i = 0; i < instance.objsBase.Count; i++)
                    {
                        if (instance.objsBase[i] != null)
                        {
                            instance.objsBase[i].Save();
                        }
                    }
                    BaseSave.Save();
                    SavePositionControlConsole(console);
                    PlayerSave.Save(true);
                    BaseSaveCloud.SaveCloud(PlayerSave.GetString("PlayerID", false), rooms, about);
                    PlayerSaveCloud.SaveCloud(PlayerSave.GetString("PlayerID", false));
                }
            }
        }

        /// <summary>
        /// A null transform leaves the stored console position unchanged.
        /// </summary>
        public static void SavePositionControlConsole(Transform c)
        {
            if (c != null)
            {
                PlayerSave.SetPosition("PosControlConsole", c.position);
                PlayerSave.SetPosition("RotControlConsole", c.eulerAngles);
            }
        }

        /// <summary>
        /// Same flow as the other overload but without the console position. It hands _event to the
        /// base cloud upload and finally asks PositionObject to reload with false.
        /// </summary>
        public static void Save(string rooms, string about, UnityAction _event = null)
        {
            if (ControlGame._typeGame == ControlGame.TypeGame.Menu || ControlGame._typeGame == ControlGame.TypeGame.ChangeBase)
            {
                _rooms = rooms;
                _about = about;
                for (int i = 0; i < instance.objsBase.Count; i++)
                {
                    if (instance.objsBase[i] != null)
                    {
                        instance.objsBase[i].Save();
                    }
                }
                BaseSave.Save();
                PlayerSave.Save(true);
                BaseSaveCloud.SaveCloud(PlayerSave.GetString("PlayerID", false), rooms, about, _event);
                PlayerSaveCloud.SaveCloud(PlayerSave.GetString("PlayerID", false));
                PositionObject.instance.LoadAnsewerServer(false);
            }
        }

        /// <summary>
        /// Используется только для первого создания базы игрока, что бы объекты сразу создавались в списке и имели нужные параметры!
        /// </summary>
        public void SaveFirst()
        {
            // For each object, FirstStart runs before Save, so the record and id counter exist
            // before its position is written. BaseSave.Save then stores everything once.
            for (int i = 0; i < objsBase.Count; i++)
            {
                if (objsBase[i] != null)
                {
                    objsBase[i].FirstStart();
                    objsBase[i].Save();
                }
            }
            BaseSave.Save();
        }

        public static void Load(UnityAction clearList, UnityAction endLoadObstacle)
        {
            BaseSave.Load(); // Load base save file

            clearList();

            // Destroy all objs on scene
            for (int i = 0; i < instance.objsBase.Count; i++)
            {
                if (instance.objsBase[i] != null)
                {
                    Destroy(instance.objsBase[i].gameObject);
                }
            }
            // Destroy only takes effect at the end of the frame, so the list is cleared at once to
            // keep CheckInScene from matching the dying objects.
            instance.objsBase.Clear();

            // Ids run from 0 to BaseObjCurrentId inclusive. For example, a counter of 4 checks ids
            // 0 to 4 and spawns those whose inScene flag is nonzero.
            for (int i = 0; i < GetCurrentId() + 1; i++)
            {
                string name = GetNamePrefab(i);
                // The list was just cleared, and new objects join it only from their own Start, so
                // this check normally finds nothing during the loop.
                if (CheckInScene(i))
                {
                    Debug.Log("Such an object already in the scene");
                }

                if (GetInScene(i) && CheckInScene(i) == false)
                {
                    GameObject prefab = ResourcesLoad(name);
                    if (prefab == null)
                    {
                        Debug.LogError("No object: " + name + " in folder: " + parentFolder);
                        // A missing prefab ends the whole load here, so later ids are not spawned
                        // and endLoadObstacle is not called.
                        return;
                    }

                    // Example: id 7 recorded as Turret reads Turret7pos and Turret7rot, with the
                    // rotation stored as Euler angles. Name and id are set before Start runs, so
                    // ObjBase reads the matching keys.
                    GameObject obj = Instantiate(prefab, BaseSave.GetPosition(name + i + "pos"), Quaternion.Euler(BaseSave.GetPosition(name + i + "rot")));
                    obj.name = name;
                    obj.GetComponent<ObjBase>().id = i.ToString();
                }
            }

            endLoadObstacle();
        }

        public static void Load(byte[] data, UnityAction clearList, UnityAction loadDecals)
        {
            try
            {
                // ReadByte takes the server bytes, then LoadData copies BaseSaveFile.dataPlayer's
                // lists into BaseSave.
                BaseSaveCloud.ReadByte(data); // Load server data
                BaseSaveFile.LoadData();

                clearList();

                // Destroy all objs on scene
                for (int i = 0; i < instance.objsBase.Count; i++)
                {
                    if (instance.objsBase[i] != null)
                    {
                        Destroy(instance.objsBase[i].gameObject);
                    }
                }
                instance.objsBase.Clear();

                for (int i = 0; i < GetCurrentId() + 1; i++)
                {
                    string name = GetNamePrefab(i);
                    if (CheckInScene(i))
                    {
                        Debug.Log("Such an object already in the scene");
                    }

                    if (GetInScene(i) && CheckInScene(i) == false)
                    {
                        GameObject prefab = ResourcesLoad(name);
                        if (prefab == null)
                        {
                            Debug.Log("No object: " + name + " in folder: " + parentFolder);
                            // As in the local load, a missing prefab returns here and loadDecals
                            // is not called.
                            return;
                        }

                        GameObject obj = Instantiate(prefab, BaseSave.GetPosition(name + i + "pos"), Quaternion.Euler(BaseSave.GetPosition(name + i + "rot")));
                        obj.name = name;
                        obj.GetComponent<ObjBase>().id = i.ToString();
                    }
                }

                loadDecals();
            }
            catch (System.Exception f)
            {
                // Any exception from reading the bytes or from spawning lands here and is only
                // logged; loadDecals is skipped.
                Debug.Log("Error load base: " + f);
                Debug.Log("Null lenght byte data map !");
            }
        }


        public static void LoadAsync(byte[] data, UnityAction clearList, UnityAction endLoadObstacle)
        {
            // Runs as a coroutine on the registered instance, so the load continues across frames.
            instance.StartCoroutine(instance._LoadAsync(data, clearList, endLoadObstacle));
        }

        public IEnumerator _LoadAsync(byte[] data, UnityAction clearList, UnityAction endLoadObstacle)
        {
            BaseSaveCloud.ReadByte(data); // Load server data
            BaseSaveFile.LoadData();

            clearList();

            // Destroy all objs on scene
            for (int i = 0; i < instance.objsBase.Count; i++)
            {
                if (instance.objsBase[i] != null)
                {
                    Destroy(instance.objsBase[i].gameObject);
                }
                // Waits one frame per registered entry, spreading the destruction of many objects.
                yield return new WaitForEndOfFrame();
            }
            instance.objsBase.Clear();

            for (int i = 0; i < GetCurrentId() + 1; i++)
            {
                string name = GetNamePrefab(i);

                // Not add Enemy
                if (name == "Enemy" || name == "EnemyBig")
                {
                    // Enemies are left for _LoadAsyncEnemy.
                    continue;
                }


                if (CheckInScene(i))
                {
                    Debug.Log("Such an object already in the scene");
                }

                if (GetInScene(i) && CheckInScene(i) == false)
                {
                    GameObject prefab = ResourcesLoad(name);
                    if (prefab == null)
                    {
                        Debug.Log("No object: " + name + " in folder: " + parentFolder);
                        // Unlike the synchronous loads, a missing prefab here only skips this id.
                        continue;
                    }

                    GameObject obj = Instantiate(prefab, BaseSave.GetPosition(name + i + "pos"), Quaternion.Euler(BaseSave.GetPosition(name + i + "rot")));
                    obj.name = name;
                    obj.GetComponent<ObjBase>().id = i.ToString();

                    // Spawns at most one object per 0.1 s; for example, 20 flagged objects take
                    // about 2 s before endLoadObstacle runs.
                    yield return new WaitForSeconds(0.1f);
                }
            }

            endLoadObstacle();
        }

        public static void EndBuildNavMesh(byte[] data, UnityAction endLoadObject)
        {
            // A null array skips enemy spawning and calls endLoadObject straight away. Otherwise
            // the array is only tested, and the coroutine works from the records already in
            // BaseSave.
            if (data != null)
            {
                instance.StartCoroutine(instance._LoadAsyncEnemy(data, endLoadObject));
            }
            else
            {
                endLoadObject();
            }
        }

        public IEnumerator _LoadAsyncEnemy(byte[] data, UnityAction endLoadObject)
        {
            // Spawns only Enemy and EnemyBig ids, with the same 0.1 s spacing as the main load.
            for (int i = 0; i < GetCurrentId() + 1; i++)
            {
                string name = GetNamePrefab(i);
                // Only add Enemy
                if (name != "Enemy" && name != "EnemyBig")
                {
                    continue;
                }

                if (CheckInScene(i))
                {
                    Debug.Log("Such an object already in the scene");
                }

                if (GetInScene(i) && CheckInScene(i) == false)
                {
                    GameObject prefab = ResourcesLoad(name);
                    if (prefab == null)
                    {
                        Debug.Log("No object: " + name + " in folder: " + parentFolder);
                        // yield break ends the coroutine, so endLoadObject is not called when an
                        // enemy prefab is missing.
                        yield break;
                    }

                    GameObject obj = Instantiate(prefab, BaseSave.GetPosition(name + i + "pos"), Quaternion.Euler(BaseSave.GetPosition(name + i + "rot")));
                    obj.name = name;
                    obj.GetComponent<ObjBase>().id = i.ToString();

                    yield return new WaitForSeconds(0.1f);
                }
            }

            endLoadObject();
        }


        // Resources
        public static GameObject ResourcesLoad(string name)
        {
            GameObject obj = null;
            // The asset lookup uses the lowercased name while the cache key keeps the original
            // case, so "Turret" and "turret" are cached separately. A null result is cached as
            // well.
            if (!prefabsResources.ContainsKey(name))
            {
                obj = RuntimeResources.assets["scene_objs"].LoadAsset<GameObject>(name.ToLower());
                prefabsResources.Add(name, obj);
            }

            return prefabsResources[name];
        }

        /// <summary>
        /// Warms the cache without returning anything.
        /// </summary>
        public static void ResourcesPreLoad(string name)
        {
            if (!prefabsResources.ContainsKey(name))
            {
                GameObject obj = RuntimeResources.assets["scene_objs"].LoadAsset<GameObject>(name.ToLower());
                prefabsResources.Add(name, obj);
            }
        }

        /// <summary>
        /// Create obj and returned value obj
        /// </summary>

        public static GameObject CreateObj(int id)
        {
            // Returns null when the id is already registered, its prefab cannot be loaded, or the
            // instance lacks ObjBase. The inScene flag is set only on success, and only in memory
            // until the next BaseSave.Save.
            if (CheckInScene(id))
            {
                Debug.Log("Such an object already in the scene");
                return null;
            }

            string namePrefab = BaseSave.GetString("namePrefab_" + id);
            GameObject prefab = ResourcesLoad(namePrefab);
            if (prefab == null)
            {
                Debug.Log("No object: " + namePrefab + " in folder: " + parentFolder + namePrefab);
                return null;
            }

            GameObject obj = Instantiate(prefab);
            obj.name = namePrefab;

            if (obj.GetComponent<ObjBase>() == null)
            {
                Debug.Log("No on a object of script ObjBase");
                return null;
            }

            obj.GetComponent<ObjBase>().id = id.ToString();
            BaseSave.SetInt(namePrefab + id + "inScene", 1);

            return obj;
        }

        public static void DestroyObj(GameObject obj)
        {
            // The key is built from obj.name, so the object must still carry its prefab name as
            // set by CreateObj or Load.
            BaseSave.SetInt(obj.name + obj.GetComponent<ObjBase>().id + "inScene", 0);
            instance.objsBase.Remove(obj.GetComponent<ObjBase>());
            Destroy(obj);
        }

        /// <summary>
        /// Set object "namePrefab" and param
        /// </summary>

        public static void SetObj(int id, string namePrefab, string name, List<float> param)
        {
            // Writes a record for a chosen id without touching BaseObjCurrentId, leaves it out of
            // the scene and stores BaseSave at once.
            BaseSave.SetString("namePrefab_" + id.ToString(), namePrefab);
            BaseSave.SetString(namePrefab + id + "name", name);
            BaseSave.SetInt(namePrefab + id + "id", id);
            BaseSave.SetInt(namePrefab + id + "inScene", 0);
            BaseSave.SetArrayFloat(namePrefab + id + "param", param);
            BaseSave.Save();
        }

        public static void SetObj(string namePrefab, string name, List<float> param)
        {
            // The counter is bumped before use, so the new id is one above the previous highest: a
            // counter of 4 gives id 5.
            SetId();

            string id = GetCurrentId().ToString();

            BaseSave.SetString("namePrefab_" + id, namePrefab);
            BaseSave.SetString(namePrefab + id + "name", name);
            BaseSave.SetInt(namePrefab + id + "id", int.Parse(id, CultureInfo.InvariantCulture));
            BaseSave.SetInt(namePrefab + id + "inScene", 0);
            BaseSave.SetArrayFloat(namePrefab + id + "param", param);
            BaseSave.Save();

            // This full save does nothing outside Menu and ChangeBase.
            Save(_rooms, _about, null);
        }

        /// <summary>
        /// Highest id issued so far, not a count: records run from 0 up to this value.
        /// </summary>
        public static int GetCurrentId()
        {
            return BaseSave.GetInt("BaseObjCurrentId");
        }

        public static int GetFreeId()
        {
            // Scans ids 0 through the counter for the first one with an empty prefab name, as left
            // by RemoveObj. For example, a counter of 4 with id 2 cleared returns 2 and leaves the
            // counter alone; with no id cleared it returns 5 and stores 5 as the new counter.
            int currentId = BaseSave.GetInt("BaseObjCurrentId") + 1;
            bool free = true;

            for (int i = 0; i < currentId; i++)
            {
                // free turns false at the first gap, so any later gaps are ignored.
                if (free)
                {
                    if (GetNamePrefab(i) == string.Empty)
                    {
                        currentId = i;
                        free = false;
                    }
                }
            }

            if (free)
            {
                BaseSave.SetInt("BaseObjCurrentId", currentId);
            }

            return currentId;
        }

        public static void SetId()
        {
            BaseSave.SetInt("BaseObjCurrentId", GetCurrentId() + 1);
        }

        /// <summary>
        /// The counter is not lowered; GetFreeId can reuse the id because its prefab name is
        /// emptied.
        /// </summary>
        public static void RemoveObj(int id, string namePrefab)
        {
            BaseSave.SetString("namePrefab_" + id.ToString(), string.Empty);
            BaseSave.SetString(namePrefab + id + "name", string.Empty);
            BaseSave.SetInt(namePrefab + id + "id", -1);
            BaseSave.SetInt(namePrefab + id + "inScene", 0);
            BaseSave.SetArrayFloat(namePrefab + id + "param", new List<float>());
            BaseSave.Save();
        }

        public static bool CheckInScene(int id)
        {
            bool check = false;
            for (int i = 0; i < instance.objsBase.Count; i++)
            {
                // ObjBase stores ids as strings, so the int is compared in its ToString form.
                if (instance.objsBase[i].id == id.ToString())
                {
                    check = true;
                }
            }
            return check;
        }

        /// <summary>
        /// NamePrefab
        /// </summary>
        public static string GetNamePrefab(object id)
        {
            return BaseSave.GetString("namePrefab_" + id);
        }

        public static bool GetInScene(object id)
        {
            // Any nonzero stored value counts as in scene.
            return BaseSave.GetInt(GetNamePrefab(id) + id + "inScene") == 0 ? false : true;
        }

        /// <summary>
        /// Name
        /// </summary>
        public static string GetName(object id)
        {
            return BaseSave.GetString(GetNamePrefab(id) + id + "name");
        }

        public static List<float> GetParam(object id)
        {
            return BaseSave.GetArrayFloat(GetNamePrefab(id) + id + "param");
        }

        public static void SetName(object id, string value)
        {
            BaseSave.SetString(GetNamePrefab(id) + id + "name", value);
            Save(_rooms, _about);
        }

        /// <summary>
        /// Param
        /// </summary>
        public static void SetParam(object id, List<float> value, bool save = true)
        {
            BaseSave.SetArrayFloat(GetNamePrefab(id) + id + "param", value);
            // With save false, the value stays only in BaseSave's memory until a later save writes
            // it.
            if (save)
            {
                Save(_rooms, _about);
            }
        }

        public static void SetWarehouse(object idWarehouse, object id, bool save = true)
        {
            // Maps a warehouse key to an object id as text, which GetWarehouse reads back.
            BaseSave.SetString("WarehouseId_" + idWarehouse, id.ToString());
            if (save)
            {
                Save(_rooms, _about);
            }
        }

        public static string GetWarehouse(object idWarehouse)
        {
            return BaseSave.GetString("WarehouseId_" + idWarehouse);
        }
    }
}
