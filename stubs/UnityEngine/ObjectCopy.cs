// Stand-in for Unity's Instantiate: copies a GameObject tree and its components' fields, remapping inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCopy
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static Dictionary<Assembly, bool> unityAssemblies = new Dictionary<Assembly, bool>();

        internal static Object Copy(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcRoot = original as GameObject;
            if (srcRoot == null && original is Component)
            {
                srcRoot = ((Component)original).gameObject;
            }
            if (srcRoot == null)
            {
                Material material = original as Material;
                // Assets other than Material are shallow-copied with MemberwiseClone, so their
                // arrays, lists and class fields stay shared with the original; Unity copies an
                // asset's serialized fields instead.
                Object copy = material != null ? new Material(material) : original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(srcRoot, null, map, sources);
            root.active = false;
            foreach (Component src in sources)
            {
                Component dst = (Component)map[src];
                CopyFields(src, dst, map);
                Behaviour b = src as Behaviour;
                if (b != null)
                {
                    ((Behaviour)dst).m_enabled = b.m_enabled;
                }
            }

            Transform ct = root.transform;
            Transform st = srcRoot.transform;
            if (parent != null)
            {
                if (worldSpace)
                {
                    ct.position = st.position;
                    ct.rotation = st.rotation;
                    ct.localScale = st.lossyScale;
                }
                ct.SetParent(parent, worldSpace);
            }
            else if (st.parent != null)
            {
                ct.position = st.position;
                ct.rotation = st.rotation;
                ct.localScale = st.lossyScale;
            }
            if (setPose)
            {
                ct.position = position;
                ct.rotation = rotation;
            }
            root.name = srcRoot.name + "(Clone)";
            root.SetActive(srcRoot.active);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject c = new GameObject(src.name);
            c.active = src.active;
            c.tag = src.tag;
            c.layer = src.layer;
            if (src.transform is RectTransform)
            {
                c.UseRectTransform();
            }
            c.transform.CopyLocal(src.transform);
            map[src] = c;
            map[src.transform] = c.transform;
            foreach (Component comp in src.components)
            {
                if (comp is Transform)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(comp.GetType(), true);
                n.go = c;
                c.components.Add(n);
                map[comp] = n;
                sources.Add(comp);
                MonoBehaviour mb = n as MonoBehaviour;
                if (mb != null)
                {
                    LifeCycle.behaviours.Add(mb);
                }
            }
            if (parent != null)
            {
                c.transform.parentTransform = parent;
                parent.children.Add(c.transform);
            }
            foreach (Transform child in src.transform.children)
            {
                CloneTree(child.gameObject, c.transform, map, sources);
            }
            return c;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                // Every instance field is taken, private and [NonSerialized] ones too, while Unity
                // copies only serialized fields (public or [SerializeField]).
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    object value = f.GetValue(src);
                    Type type = value != null ? value.GetType() : f.FieldType;
                    if (!Copied(type))
                    {
                        continue;
                    }
                    f.SetValue(dst, Remap(value, map));
                }
            }
        }

        static bool Copied(Type t)
        {
            return t.IsValueType || t == typeof(string) || t.IsArray || IsList(t) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t);
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        static bool IsSerializableClass(Type t)
        {
            if (!t.IsClass || (t.Attributes & TypeAttributes.Serializable) == 0 || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            bool unity;
            if (!unityAssemblies.TryGetValue(t.Assembly, out unity))
            {
                unity = t.Assembly == typeof(Object).Assembly;
                foreach (AssemblyName reference in t.Assembly.GetReferencedAssemblies())
                {
                    unity = unity || reference.Name == "UnityEngine";
                }
                unityAssemblies[t.Assembly] = unity;
            }
            return unity;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            // A null field holding a plain serializable class stays null here; Unity's
            // deserialization fills such a field with a new instance.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                if (array.Rank != 1)
                {
                    // Unity does not serialize multidimensional arrays, but this stub gives the
                    // copy a shallow clone of one.
                    return array.Clone();
                }
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (IsList(value.GetType()))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            if (IsSerializableClass(value.GetType()))
            {
                object copy = value.GetType().GetConstructor(Type.EmptyTypes) != null
                    ? Activator.CreateInstance(value.GetType())
                    : RuntimeHelpers.GetUninitializedObject(value.GetType());
                // The copy is registered before its fields are filled, so fields that share one
                // object share one copy; Unity's serializer gives each field its own copy unless
                // [SerializeReference] is used.
                map[value] = copy;
                for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Fields))
                    {
                        object v = f.GetValue(value);
                        if (Copied(v != null ? v.GetType() : f.FieldType))
                        {
                            f.SetValue(copy, Remap(v, map));
                        }
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
