// Stand-in for Unity's UnityEngine.AssetBundle: bundles the host filled with Register; blank art for the rest.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static Dictionary<string, Dictionary<string, Object>> bundles = new Dictionary<string, Dictionary<string, Object>>(StringComparer.OrdinalIgnoreCase);

        internal AssetBundle()
        {
        }

        public static void Register(string bundle, string asset, Object obj)
        {
            Dictionary<string, Object> assets;
            if (!bundles.TryGetValue(bundle, out assets))
            {
                assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
                bundles[bundle] = assets;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.MarkAsset();
            }
            assets[asset] = obj;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            // Never reads the file, so it always gives a bundle named by the file name, where
            // Unity returns null for a missing or bad file.
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            return bundle;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public Object LoadAsset(string name, Type type)
        {
            Dictionary<string, Object> assets;
            Object asset;
            if (bundles.TryGetValue(this.name, out assets) && assets.TryGetValue(name, out asset))
            {
                return Resources.AssetAs(asset, type);
            }
            // Unity returns null for a name the bundle lacks.
            return Placeholders.Get("AssetBundle/" + this.name + "/" + name, name, type);
        }

        internal static List<Object> AllAssets()
        {
            List<Object> all = new List<Object>();
            foreach (Dictionary<string, Object> assets in bundles.Values)
            {
                all.AddRange(assets.Values);
            }
            return all;
        }

        internal static void Clear()
        {
            foreach (Object obj in AllAssets())
            {
                Resources.MarkDestroyed(obj);
            }
            bundles.Clear();
        }
    }
}
