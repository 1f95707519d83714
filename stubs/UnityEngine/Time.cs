// Stand-in for UnityEngine.Time (Unity engine): game time, advanced by Engine.Frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }
}
