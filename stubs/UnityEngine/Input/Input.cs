// Stand-in for the Unity engine (UnityEngine.Input, KeyCode, Touch, TouchPhase, Cursor): reads the pointer
// that the start sets; a press or release counts in the next frame only. A phone has no keys or axes.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum KeyCode { W = 119 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool held;
        static int downFrame = -1, upFrame = -1;
        static Vector2 pointer;

        static Input() { Engine.ResetHooks += () => { held = false; downFrame = upFrame = -1; pointer = Vector2.zero; }; }

        /// <summary>The start's finger (mouse button 0, touch 0): pressed or released at a screen point, from the next frame.</summary>
        public static void SetPointer(bool down, Vector2 position)
        {
            pointer = position;
            if (down == held) return;
            held = down;
            if (down) downFrame = Time.frameCount + 1;
            else upFrame = Time.frameCount + 1;
        }

        public static bool GetKey(KeyCode key) { return false; }
        public static float GetAxis(string axisName) { return 0f; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == downFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == upFrame; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static Vector3 mousePosition { get { return pointer; } }

        public static int touchCount { get { return held || Time.frameCount == upFrame ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            TouchPhase phase = Time.frameCount == downFrame ? TouchPhase.Began : Time.frameCount == upFrame ? TouchPhase.Ended : TouchPhase.Stationary;
            return new Touch { position = pointer, phase = phase };
        }
    }

    public static class Cursor
    {
        static bool visibleMine = true;

        static Cursor() { Engine.ResetHooks += () => visibleMine = true; }

        public static bool visible { get { return visibleMine; } set { visibleMine = value; } }
    }
}
