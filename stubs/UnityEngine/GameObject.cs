// Stand-in for Unity's UnityEngine.GameObject: components, active state, tags and layers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.go = this;
            components.Add(m_transform);
            all.Add(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is accepted here, while Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset || !active)
                {
                    return false;
                }
                Transform parent = m_transform.parentTransform;
                return (object)parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                LifeCycle.ActiveChanged(this, now);
            }
        }

        /// <summary>
        /// An undefined tag simply gives false here, while Unity reports an error for it.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return m_transform;
            }
            if (componentType == typeof(RectTransform))
            {
                UseRectTransform();
                return m_transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            if (c is EventSystems.UIBehaviour)
            {
                UseRectTransform();
            }
            c.go = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !isAsset)
            {
                LifeCycle.behaviours.Add(mb);
                if (activeInHierarchy)
                {
                    LifeCycle.Awaken(mb);
                }
            }
            return c;
        }

        internal void UseRectTransform()
        {
            if (m_transform is RectTransform)
            {
                return;
            }
            Transform old = m_transform;
            RectTransform rt = new RectTransform();
            rt.go = this;
            rt.CopyLocal(old);
            rt.parentTransform = old.parentTransform;
            if ((object)old.parentTransform != null)
            {
                List<Transform> siblings = old.parentTransform.children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            rt.children = old.children;
            foreach (Transform child in rt.children)
            {
                child.parentTransform = rt;
            }
            components[components.IndexOf(old)] = rt;
            m_transform = rt;
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                CollectInChildren(child.gameObject, includeInactive, found);
            }
        }

        internal void SendMessageInternal(string method, object arg)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || !mb.enabled)
                {
                    continue;
                }
                MethodInfo m = LifeCycle.FindMessage(mb.GetType(), method, 1);
                if (m != null)
                {
                    LifeCycle.Invoke(mb, m, new object[] { arg });
                    continue;
                }
                m = LifeCycle.FindMessage(mb.GetType(), method, 0);
                if (m != null)
                {
                    LifeCycle.Invoke(mb, m, null);
                }
            }
        }

        internal void MarkAsset()
        {
            if (active)
            {
                return;
            }
            SetAssetFlag(this);
            active = true;
        }

        static void SetAssetFlag(GameObject go)
        {
            go.isAsset = true;
            all.Remove(go);
            foreach (Component c in go.components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    LifeCycle.behaviours.Remove(mb);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                SetAssetFlag(child.gameObject);
            }
        }
    }
}
