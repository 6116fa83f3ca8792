// Stand-in for the Unity engine (UnityEngine.Screen): a portrait phone screen of 1080 by 1920 pixels
// with no notch.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }
    }
}
