// Stand-in for the Unity engine (UnityEngine.Input, KeyCode, Cursor): reads the pointer
// that the start sets; a press or release counts in the next frame only. A phone has no keys or axes.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum KeyCode { W = 119 }

    public static class Input
    {
        static bool held;
        static int downFrame = -1;

        static Input() { Engine.ResetHooks += () => { held = false; downFrame = -1; }; }

        /// <summary>The start's finger (mouse button 0, touch 0): pressed or released at a screen point, from the next frame.</summary>
        public static void SetPointer(bool down, Vector2 position)
        {
            if (down == held) return;
            held = down;
            if (down) downFrame = Time.frameCount + 1;
        }

        public static bool GetKey(KeyCode key) { return false; }
        public static float GetAxis(string axisName) { return 0f; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == downFrame; }
    }

    public static class Cursor
    {
        static bool visibleMine = true;

        static Cursor() { Engine.ResetHooks += () => visibleMine = true; }

        public static bool visible { get { return visibleMine; } set { visibleMine = value; } }
    }
}
