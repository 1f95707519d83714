// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): scenes are builders the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static void RegisterScene(string name, Action build)
        {
            s_Builders[name] = build;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.sceneName = sceneName;
            loading.Add(op);
            return op;
        }

        /// <summary>
        /// Builds the scene at once and throws for an unregistered name, unlike Unity, which loads
        /// it in the next frame and logs an error.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Activate(sceneName);
        }

        // Builds the new scene's roots, then destroys the roots that were there before.
        private static void Activate(string sceneName)
        {
            Action build;
            if (!s_Builders.TryGetValue(sceneName, out build))
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not registered.");
            }
            GameObject[] old = Engine.roots.ToArray();
            build();
            for (int i = 0; i < old.Length; i++)
            {
                Engine.DestroyNow(old[i]);
            }
        }

        internal static void Step()
        {
            AsyncOperation[] ops = loading.ToArray();
            for (int i = 0; i < ops.Length; i++)
            {
                AsyncOperation op = ops[i];
                if (op.progress < 0.9f)
                {
                    // Progress rises by a fixed 0.3 a frame here, unlike Unity, where it follows
                    // the actual load.
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                }
                else if (op.allowSceneActivation)
                {
                    loading.Remove(op);
                    try
                    {
                        Activate(op.sceneName);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e);
                    }
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }
    }
}
