// Stand-in for UnityEngine.Rect (Unity engine): a rectangle's size.
namespace UnityEngine
{
    public struct Rect
    {
        public float width { get; set; }

        public float height { get; set; }
    }
}
