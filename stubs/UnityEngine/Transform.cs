// Stand-in for UnityEngine.Transform (Unity engine): position, rotation, scale and the parent/children hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [SerializeField] private Vector3 m_LocalPosition;
        [SerializeField] private Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            // This adds the parent's position only and ignores the parent's rotation and scale,
            // unlike Unity, which applies both.
            get { return m_Parent is null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent is null ? value : value - m_Parent.position; }
        }

        public Quaternion rotation
        {
            get
            {
                if (m_Parent is null)
                {
                    return m_LocalRotation;
                }
                // This adds Euler angles axis by axis, unlike Unity, which composes quaternions;
                // the results match only when both rotations turn about the same single axis.
                return Quaternion.Euler(m_Parent.rotation.eulerAngles + m_LocalRotation.eulerAngles);
            }
            set
            {
                Vector3 e = value.eulerAngles;
                if (!(m_Parent is null))
                {
                    e = e - m_Parent.rotation.eulerAngles;
                }
                m_LocalRotation = Quaternion.Euler(e);
            }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform p)
        {
            if (destroyed || ReferenceEquals(p, m_Parent))
            {
                return;
            }
            for (Transform t = p; !(t is null); t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    return;
                }
            }
            // This keeps localPosition, so the world position moves with the new parent, unlike
            // Unity's SetParent(p) and parent setter, which keep the world position.
            Detach();
            Attach(p);
            m_GameObject.SyncTree();
        }

        internal void Detach()
        {
            if (m_Parent is null)
            {
                Engine.RemoveRef(Engine.roots, m_GameObject);
            }
            else
            {
                Engine.RemoveRef(m_Parent.children, this);
            }
            m_Parent = null;
        }

        internal void Attach(Transform p)
        {
            m_Parent = p;
            if (p is null)
            {
                Engine.roots.Add(m_GameObject);
            }
            else
            {
                p.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        private List<Transform> SiblingList()
        {
            if (!(m_Parent is null))
            {
                return m_Parent.children;
            }
            List<Transform> list = new List<Transform>();
            for (int i = 0; i < Engine.roots.Count; i++)
            {
                list.Add(Engine.roots[i].transform);
            }
            return list;
        }

        public int GetSiblingIndex()
        {
            List<Transform> list = SiblingList();
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], this))
                {
                    return i;
                }
            }
            return 0;
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent is null)
            {
                Engine.RemoveRef(Engine.roots, m_GameObject);
                Engine.roots.Insert(System.Math.Clamp(index, 0, Engine.roots.Count), m_GameObject);
                return;
            }
            List<Transform> list = m_Parent.children;
            Engine.RemoveRef(list, this);
            list.Insert(System.Math.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }
    }
}
