// Stand-in for UnityEngine.Events.UnityEvent and UnityAction (Unity engine): a list of listeners invoked in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        public void Invoke()
        {
            UnityAction[] calls = m_Calls.ToArray();
            for (int i = 0; i < calls.Length; i++)
            {
                calls[i]();
            }
        }

        internal void CopyListenersFrom(UnityEvent other)
        {
            m_Calls.Clear();
            m_Calls.AddRange(other.m_Calls);
        }
    }
}
