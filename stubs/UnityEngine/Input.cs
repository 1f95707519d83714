// Stand-in for UnityEngine.Input (Unity engine): mouse position and button, set by the host or tests.
namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 s_Position;
        private static bool s_Pressed;
        private static bool s_WasPressed;
        private static bool s_Up;

        public static Vector3 mousePosition
        {
            get { return s_Position; }
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is modelled; buttons 1 and 2 give false, unlike Unity, which reports
            // the right and middle buttons.
            return button == 0 && s_Pressed;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_Up;
        }

        public static void SetMousePosition(Vector3 p)
        {
            s_Position = p;
        }

        public static void SetMouseButton(bool down)
        {
            s_Pressed = down;
        }

        internal static void NewFrame()
        {
            s_Up = !s_Pressed && s_WasPressed;
            s_WasPressed = s_Pressed;
        }

        internal static void EndFrame()
        {
            s_Up = false;
        }

        internal static void Reset()
        {
            s_Position = new Vector3(0, 0, 0);
            s_Pressed = false;
            s_WasPressed = false;
            s_Up = false;
        }
    }
}
