// Stand-in for Unity's message dispatch (Unity engine): finds and calls Awake/Start/Update by reflection, logging exceptions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string methodName)
        {
            MethodInfo found;
            if (cache.TryGetValue((type, methodName), out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            cache[(type, methodName)] = found;
            return found;
        }

        internal static void Call(Component c, string methodName)
        {
            MethodInfo m = Find(c.GetType(), methodName);
            if (m == null)
            {
                return;
            }
            object result;
            try
            {
                result = m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return;
            }
            // Any method called here that returns an IEnumerator is started as a coroutine; Unity
            // allows this for Start but reports an error for Update.
            if (result is IEnumerator routine && c is MonoBehaviour mb)
            {
                mb.StartCoroutine(routine);
            }
        }
    }
}
