// Stand-in for UnityEngine.AsyncOperation (Unity engine): progress of a scene load, advanced by the engine loop.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string sceneName;

        public bool allowSceneActivation { get; set; } = true;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }
    }
}
