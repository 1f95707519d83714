// Stand-in for UnityEngine.RectTransform (Unity engine): a UI Transform with an anchored position and a rect.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        [SerializeField] private Rect m_Rect;

        public Vector2 anchoredPosition
        {
            // This equals localPosition's x and y here; in Unity, anchors and pivot can offset it.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return m_Rect; }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                m_Rect.width = size;
            }
            else
            {
                m_Rect.height = size;
            }
        }
    }
}
