/*
 * Ties one scene object to its BaseSave record, keyed by its GameObject name plus its id string.
 * BaseSaveControl's Load and CreateObj set the name and id right after Instantiate, before Start
 * runs. Start registers the object for full saves and reads its display name and params. Save
 * writes the position and Euler rotation, and FirstStart seeds a record once per object name when
 * the base is first created.
 */
using BaseSaveSystem;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace BaseSaveSystem
{
    public class ObjBase : MonoBehaviour
    {
        public bool save;
        public string nameObj;
        public string id;

        public bool debug;

        public List<float> param = new List<float>();

        private void Start()
        {
            // In the tutorial the object neither registers nor reads its record, so
            // BaseSaveControl's saves skip it.
            if (TutorialGame.Tutorial.Check()) { return; }
            BaseSaveControl.SetObjBase(this);
            nameObj = BaseSave.GetString(gameObject.name + id + "name");
            param = BaseSave.GetArrayFloat(gameObject.name + id + "param");
        }

        /// <summary>
        /// Used for loading an object into the database, if the object does not exist.
        /// </summary>
        public void FirstStart()
        {
            // The StartObj flag is keyed by GameObject name only, so among objects sharing a name
            // only the first is seeded.
            if (save && BaseSave.GetInt("StartObj" + gameObject.name) == 0)
            {
                BaseSave.SetInt("StartObj" + gameObject.name, 1);

                List<float> list = new List<float>();
                list.Add(0);
                list.Add(0);
                list.Add(0);
                list.Add(0);

                Save();
                // Seeds four zero params. SetObj writes inScene 0, so the flag is set to 1
                // afterwards, and SetId then moves the counter up by one.
                BaseSaveControl.SetObj(int.Parse(id, CultureInfo.InvariantCulture), gameObject.name, gameObject.name, list);
                BaseSave.SetInt(gameObject.name + id + "inScene", 1);

                BaseSaveControl.SetId();

                Debug.Log("Set object");
            }
        }

        /// <summary>
        /// Used to save the object in the database.
        /// </summary>
        public void Save()
        {
            BaseSave.SetPosition(gameObject.name + id + "pos", transform.position);
            BaseSave.SetPosition(gameObject.name + id + "rot", transform.eulerAngles);

            // Params are written here only when debug is on; otherwise they change through
            // SetParam or BaseSaveControl.SetParam.
            if (debug)
            {
                BaseSave.SetArrayFloat(gameObject.name + id + "param", param);
            }
        }

        public void SetParam(List<float> _p)
        {
            BaseSave.SetArrayFloat(gameObject.name + id + "param", _p);
        }

        /// <summary>
        /// Used to load the object from the database.
        /// </summary>
        public void Load()
        {
            transform.position = BaseSave.GetPosition(gameObject.name + id + "pos");
            transform.rotation = Quaternion.Euler(BaseSave.GetPosition(gameObject.name + id + "rot"));
        }
    }
}
