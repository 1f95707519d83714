// Stand-in for UnityEngine.UI.Slider (Unity UI): a value between 0 and 1.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        public virtual float value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }
}
