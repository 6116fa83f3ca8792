// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): kept in playerprefs.json in the persistent data
// folder, read when first needed for that folder and written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        static string loadedPath;
        static Store store;

        static PlayerPrefs() { Engine.ResetHooks += () => { loadedPath = null; store = null; }; }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Store Values
        {
            get
            {
                string path = FilePath;
                if (store == null || loadedPath != path)
                {
                    loadedPath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) : new Store();
                }
                return store;
            }
        }

        static void Set<T>(Dictionary<string, T> table, string key, T value)
        {
            DeleteKeyOnly(key);
            table[key] = value;
            // Unity writes preferences to disk only on Save or when the application quits, not on
            // every set as this stub does.
            Save();
        }

        static void DeleteKeyOnly(string key)
        {
            Values.ints.Remove(key);
            Values.floats.Remove(key);
            Values.strings.Remove(key);
        }

        /// <summary>
        /// Unity's class also has getters, float and string setters and DeleteKey; this stub offers
        /// only SetInt and HasKey.
        /// </summary>
        public static void SetInt(string key, int value) { Set(Values.ints, key, value); }
        public static bool HasKey(string key) { return Values.ints.ContainsKey(key) || Values.floats.ContainsKey(key) || Values.strings.ContainsKey(key); }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, options)); }
    }
}
