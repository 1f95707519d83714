// Stand-in for the Unity player loop (Unity engine): Frame(dt) runs one frame; the host and the tests call it.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private struct PendingDestroy
        {
            public Object target;
            public double due;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();
        internal static double now;
        internal static int frameCount;

        public static List<GameObject> Roots
        {
            get { return roots; }
        }

        public static bool IsBusy
        {
            get { return LeanTween.tweens.Count > 0 || CoroutineRunner.running.Count > 0 || SceneManager.loading.Count > 0 || pendingDestroys.Count > 0; }
        }

        public static void Frame(float dt)
        {
            frameCount++;
            now += dt;
            // deltaTime takes dt exactly as given, with no cap, unlike Unity, which limits it to
            // Time.maximumDeltaTime.
            Time.deltaTime = dt;
            Time.time = (float)now;
            Input.NewFrame();
            SceneManager.Step();
            RunUpdates();
            CoroutineRunner.StepAll();
            LeanTween.Step();
            ProcessDestroys();
            Input.EndFrame();
        }

        public static void Reset()
        {
            GameObject[] all = roots.ToArray();
            for (int i = 0; i < all.Length; i++)
            {
                DestroyNow(all[i]);
            }
            roots.Clear();
            pendingDestroys.Clear();
            CoroutineRunner.running.Clear();
            LeanTween.cancelAll();
            SceneManager.loading.Clear();
            now = 0;
            frameCount = 0;
            Time.deltaTime = 0;
            Time.time = 0;
            Input.Reset();
        }

        /// <summary>
        /// This pass calls only Start and Update, whereas Unity's player loop also has FixedUpdate
        /// and LateUpdate passes.
        /// </summary>
        private static void RunUpdates()
        {
            List<Component> list = new List<Component>();
            GameObject[] snapshot = roots.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                CollectScripts(snapshot[i], list);
            }
            for (int i = 0; i < list.Count; i++)
            {
                Component c = list[i];
                if (!c.Alive || !c.IsOn)
                {
                    continue;
                }
                if (!c.started)
                {
                    c.started = true;
                    Lifecycle.Call(c, "Start");
                    if (!c.Alive || !c.IsOn)
                    {
                        continue;
                    }
                }
                Lifecycle.Call(c, "Update");
            }
        }

        private static void CollectScripts(GameObject go, List<Component> list)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            for (int i = 0; i < go.components.Count; i++)
            {
                Component c = go.components[i];
                if (c is MonoBehaviour && (!c.started || Lifecycle.Find(c.GetType(), "Update") != null))
                {
                    list.Add(c);
                }
            }
            Transform[] children = go.transform.children.ToArray();
            for (int i = 0; i < children.Length; i++)
            {
                CollectScripts(children[i].m_GameObject, list);
            }
        }

        internal static void ScheduleDestroy(Object target, float t)
        {
            PendingDestroy p;
            p.target = target;
            p.due = now + t;
            pendingDestroys.Add(p);
        }

        private static void ProcessDestroys()
        {
            List<Object> due = new List<Object>();
            for (int i = 0; i < pendingDestroys.Count; i++)
            {
                if (pendingDestroys[i].due <= now + 1e-6)
                {
                    due.Add(pendingDestroys[i].target);
                    pendingDestroys.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < due.Count; i++)
            {
                DestroyNow(due[i]);
            }
        }

        // Destroys at once: the object is flagged destroyed and detached from its parent.
        internal static void DestroyNow(Object target)
        {
            if (target is null || target.destroyed)
            {
                return;
            }
            if (target is GameObject go)
            {
                go.dying = true;
                go.SyncTree();
                go.MarkDestroyed();
                go.transform.Detach();
            }
            else if (target is Transform)
            {
                Debug.LogError("Can't destroy a Transform component; destroy its GameObject instead.");
            }
            else if (target is Component c)
            {
                c.dying = true;
                c.SyncLifecycle();
                RemoveRef(c.m_GameObject.components, c);
                c.destroyed = true;
            }
            else
            {
                target.destroyed = true;
            }
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], item))
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }
    }
}
