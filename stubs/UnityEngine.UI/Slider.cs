// Stand-in for UnityEngine.UI.Slider (Unity UI): a value between minValue and maxValue.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public float minValue = 0;
        public float maxValue = 1;
        [SerializeField] private float m_Value;

        public virtual float value
        {
            get { return m_Value; }
            set { m_Value = value < minValue ? minValue : value > maxValue ? maxValue : value; }
        }
    }
}
