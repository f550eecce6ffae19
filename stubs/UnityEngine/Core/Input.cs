// Stand-in for UnityEngine.Input and KeyCode: what the host loop feeds (`key`, `tap`, `hold`); by default nothing
// is pressed. A key or button is "down" on the frame it is pressed and "up" on the frame it is released.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Q = 113,
        LeftControl = 306
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        internal static bool s_Mouse, s_MouseDown, s_MouseUp;
        internal static Vector3 s_MousePosition;

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        /// <summary>After each frame: presses and releases last one frame.</summary>
        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_MouseDown = false;
            s_MouseUp = false;
        }

        internal static void Reset()
        {
            EndFrame();
            s_Held.Clear();
            s_Mouse = false;
            s_MousePosition = Vector3.zero;
        }
    }
}
