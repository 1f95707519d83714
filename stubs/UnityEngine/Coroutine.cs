// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine, stepped once a frame by the engine loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double waitUntil;
        internal AsyncOperation waitOperation;
        internal Coroutine waitCoroutine;
        internal int lastFrame;
        internal bool done;

        internal Coroutine()
        {
        }
    }

    internal static class CoroutineRunner
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.lastFrame = Engine.frameCount;
            if (routine == null || !owner.Alive)
            {
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            for (int i = running.Count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(running[i].owner, owner))
                {
                    running[i].done = true;
                    running.RemoveAt(i);
                }
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (!co.owner.Alive)
                {
                    Finish(co);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    Finish(co);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator sub)
                {
                    co.stack.Push(sub);
                    continue;
                }
                if (y is WaitForSeconds wait)
                {
                    co.waitUntil = Engine.now + wait.seconds;
                }
                else if (y is AsyncOperation op)
                {
                    co.waitOperation = op;
                }
                else if (y is Coroutine other)
                {
                    co.waitCoroutine = other;
                }
                return;
            }
        }

        internal static void StepAll()
        {
            Coroutine[] snapshot = running.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                Coroutine co = snapshot[i];
                if (co.done || co.lastFrame == Engine.frameCount)
                {
                    continue;
                }
                if (co.waitUntil > Engine.now + 1e-6)
                {
                    continue;
                }
                if (co.waitOperation != null && !co.waitOperation.isDone)
                {
                    continue;
                }
                if (co.waitCoroutine != null && !co.waitCoroutine.done)
                {
                    continue;
                }
                co.waitOperation = null;
                co.waitCoroutine = null;
                co.lastFrame = Engine.frameCount;
                Step(co);
            }
        }
    }
}
