// Stand-in for TMPro.TMP_Dropdown (TextMesh Pro): a choice control; only its selected index is kept.
namespace TMPro
{
    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        [UnityEngine.SerializeField] private int m_Value;

        public int value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }
}
