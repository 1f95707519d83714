// Stand-in for UnityEngine.Quaternion (Unity engine): a rotation, kept as Euler angles.
namespace UnityEngine
{
    public struct Quaternion
    {
        private Vector3 m_Euler;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion q = new Quaternion();
            q.m_Euler = new Vector3(x, y, z);
            return q;
        }

        internal static Quaternion Euler(Vector3 e)
        {
            return Euler(e.x, e.y, e.z);
        }

        public Vector3 eulerAngles
        {
            // Returns the angles as stored; Unity wraps them into 0 to 360 degrees.
            get { return m_Euler; }
            set { m_Euler = value; }
        }
    }
}
