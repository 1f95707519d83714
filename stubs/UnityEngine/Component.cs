// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject; forwards the GetComponent helpers and drives the Awake lifecycle.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken;
        internal bool started;
        internal bool dying;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject is null ? base.name : m_GameObject.name; }
            set
            {
                if (m_GameObject is null)
                {
                    base.name = value;
                }
                else
                {
                    m_GameObject.name = value;
                }
            }
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        // A Behaviour is "on" only while enabled; other components always are.
        internal virtual bool IsOn
        {
            get { return true; }
        }

        internal bool Alive
        {
            get { return !destroyed && !dying && !(m_GameObject is null) && m_GameObject.activeInHierarchy; }
        }

        // Brings Awake up to date with the object's active state; stops the coroutines of an inactive object.
        internal void SyncLifecycle()
        {
            if (destroyed)
            {
                return;
            }
            bool active = Alive;
            if (active && !awoken)
            {
                awoken = true;
                Lifecycle.Call(this, "Awake");
                active = Alive;
            }
            if (!Alive && this is MonoBehaviour)
            {
                CoroutineRunner.StopAll((MonoBehaviour)this);
            }
        }
    }
}
