// Stand-in for the Unity engine (UnityEngine.Handheld, RemoteSettings, Resources): the vibration is logged, a remote
// setting answers the caller's default unless the start set it (--remote KEY=VALUE), nothing is loaded.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() { Engine.Log("Handheld.Vibrate"); }
    }

    public static class RemoteSettings
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        static RemoteSettings() { Engine.ResetHooks += values.Clear; }

        // The start's --remote KEY=VALUE.
        public static void Set(string key, string value) { values[key] = value; }

        public static bool GetBool(string key, bool defaultValue)
        {
            return values.TryGetValue(key, out string text) && bool.TryParse(text, out bool value) ? value : defaultValue;
        }
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
