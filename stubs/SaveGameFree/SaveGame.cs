// Replacement for the Save Game Free asset (BayatGames.SaveGameFree.SaveGame): one JSON file a key under
// Application.persistentDataPath. Fields are saved, not properties, as Unity's serializer does.
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (info.Properties[i].AttributeProvider is PropertyInfo) info.Properties.RemoveAt(i);
            }
        }

        static string PathOf(string identifier) { return Path.Combine(Application.persistentDataPath, identifier + ".json"); }

        public static void Save<T>(string identifier, T obj)
        {
            string path = PathOf(identifier);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(obj, options));
        }

        public static T Load<T>(string identifier) { return Load(identifier, default(T)); }

        public static T Load<T>(string identifier, T defaultValue)
        {
            string path = PathOf(identifier);
            if (!File.Exists(path)) return defaultValue;
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), options);
        }

        public static bool Exists(string identifier) { return File.Exists(PathOf(identifier)); }

        public static void Delete(string identifier) { File.Delete(PathOf(identifier)); }
    }
}
