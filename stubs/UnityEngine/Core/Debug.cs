// Stand-in for the Unity engine (UnityEngine.Debug): the log prints to the console through the start.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Log(Text(message)); }
        public static void LogFormat(string format, params object[] args) { Engine.Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + Text(message)); }
        public static void LogError(object message) { Engine.Log("Error: " + Text(message)); }
        public static void Break() { Engine.Log("Debug.Break"); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
