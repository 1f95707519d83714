// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic (Unity UI): a drawn UI element with a colour.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }
}
