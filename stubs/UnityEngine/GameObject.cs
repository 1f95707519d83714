// Stand-in for UnityEngine.GameObject (Unity engine): an object in the scene holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool dying;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool sceneRoot)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            components.Add(m_Transform);
            if (sceneRoot)
            {
                Engine.roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || dying || !m_ActiveSelf)
                {
                    return false;
                }
                Transform p = m_Transform.m_Parent;
                return p is null || p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed object returns silently here, while Unity throws
            // MissingReferenceException when a destroyed GameObject is used.
            if (m_ActiveSelf == value || destroyed)
            {
                return;
            }
            m_ActiveSelf = value;
            SyncTree();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                {
                    ReplaceTransform();
                }
                return m_Transform;
            }
            object[] requires = componentType.GetCustomAttributes(typeof(RequireComponent), true);
            for (int i = 0; i < requires.Length; i++)
            {
                Type required = ((RequireComponent)requires[i]).m_Type0;
                if (required != null && GetComponent(required) is null)
                {
                    AddComponent(required);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            components.Add(c);
            c.SyncLifecycle();
            return c;
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (type.IsInstanceOfType(components[i]))
                {
                    return components[i];
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T found)
                {
                    list.Add(found);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T found)
                {
                    list.Add(found);
                }
            }
            List<Transform> children = m_Transform.children;
            for (int i = 0; i < children.Count; i++)
            {
                children[i].m_GameObject.Collect(list, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            // This also searches inactive objects, unlike Unity's GetComponentInParent without
            // includeInactive, which only returns components on active GameObjects.
            for (Transform t = m_Transform; !(t is null); t = t.m_Parent)
            {
                T found = t.m_GameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Runs the lifecycle of every component in this object and below after an activity change.
        internal void SyncTree()
        {
            Component[] comps = components.ToArray();
            for (int i = 0; i < comps.Length; i++)
            {
                comps[i].SyncLifecycle();
            }
            Transform[] children = m_Transform.children.ToArray();
            for (int i = 0; i < children.Length; i++)
            {
                children[i].m_GameObject.SyncTree();
            }
        }

        // Swaps the plain Transform for a RectTransform, keeping parent, children and position.
        internal void ReplaceTransform()
        {
            Transform old = m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.m_Parent = old.m_Parent;
            if (!(old.m_Parent is null))
            {
                List<Transform> siblings = old.m_Parent.children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            rt.children.AddRange(old.children);
            for (int i = 0; i < rt.children.Count; i++)
            {
                rt.children[i].m_Parent = rt;
            }
            old.children.Clear();
            old.m_Parent = null;
            old.destroyed = true;
            components[0] = rt;
            m_Transform = rt;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            for (int i = 0; i < components.Count; i++)
            {
                components[i].destroyed = true;
            }
            List<Transform> children = m_Transform.children;
            for (int i = 0; i < children.Count; i++)
            {
                children[i].m_GameObject.MarkDestroyed();
            }
        }
    }
}
