// Stand-in for Unity's loaded art: blank Sprite/Texture/AudioClip/Material objects for assets the host did not register.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Placeholders
    {
        static Dictionary<string, Object> made = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static Object Get(string key, string assetName, Type type)
        {
            Object obj;
            if (made.TryGetValue(key + "|" + type.FullName, out obj))
            {
                return obj;
            }
            if (type == typeof(Sprite))
            {
                obj = new Sprite();
            }
            else if (type == typeof(Texture))
            {
                obj = new Texture();
            }
            else if (type == typeof(AudioClip))
            {
                obj = new AudioClip();
            }
            else if (type == typeof(Material))
            {
                obj = new Material(Shader.Find("Standard"));
            }
            else
            {
                return null;
            }
            int slash = assetName.LastIndexOf('/');
            obj.name = slash >= 0 ? assetName.Substring(slash + 1) : assetName;
            made[key + "|" + type.FullName] = obj;
            return obj;
        }

        internal static IEnumerable<Object> All
        {
            get { return made.Values; }
        }

        internal static void Clear()
        {
            foreach (Object obj in made.Values)
            {
                obj.destroyed = true;
            }
            made.Clear();
        }
    }
}
