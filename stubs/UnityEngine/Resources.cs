// Stand-in for Unity's UnityEngine.Resources: assets the host registered by path; blank art for the rest.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Register has no counterpart in Unity's Resources; it is how the host makes a path
        /// loadable.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                go.MarkAsset();
            }
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset))
            {
                return AssetAs(asset, systemTypeInstance);
            }
            // Unity's Resources.Load returns null when no asset exists at the path. This stub
            // instead returns a blank placeholder for Sprite, Texture, AudioClip and Material, and
            // null for any other type, including the untyped Load.
            return Placeholders.Get("Resources/" + path, path, systemTypeInstance);
        }

        internal static Object AssetAs(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return null;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>();
            List<Object> roots = new List<Object>();
            roots.AddRange(GameObject.all);
            roots.AddRange(assets.Values);
            roots.AddRange(AssetBundle.AllAssets());
            roots.AddRange(Placeholders.All);
            foreach (Object obj in roots)
            {
                GameObject go = obj as GameObject;
                if (go != null && go.isAsset)
                {
                    foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                    {
                        AddMatches(t.gameObject, type, found);
                    }
                }
                else if (go != null)
                {
                    AddMatches(go, type, found);
                }
                else if (type.IsInstanceOfType(obj) && !found.Contains(obj))
                {
                    found.Add(obj);
                }
            }
            Type elementType = typeof(Object).IsAssignableFrom(type) ? type : typeof(Object);
            Array result = Array.CreateInstance(elementType, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                result.SetValue(found[i], i);
            }
            return (Object[])result;
        }

        static void AddMatches(GameObject go, Type type, List<Object> found)
        {
            if (type.IsInstanceOfType(go) && !found.Contains(go))
            {
                found.Add(go);
            }
            foreach (Component c in go.components)
            {
                if (type.IsInstanceOfType(c) && !found.Contains(c))
                {
                    found.Add(c);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Object obj in assets.Values)
            {
                MarkDestroyed(obj);
            }
            assets.Clear();
            Placeholders.Clear();
        }

        internal static void MarkDestroyed(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    foreach (Component c in t.gameObject.components)
                    {
                        c.destroyed = true;
                    }
                    t.gameObject.destroyed = true;
                }
            }
            obj.destroyed = true;
        }
    }
}
