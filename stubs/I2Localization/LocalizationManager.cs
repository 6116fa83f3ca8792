// Replacement for the I2 Localization asset (I2.Loc): the terms are read from the game's terms file
// Resources/I2Languages.csv (header "Key,English", quoted fields allowed) beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> terms;

        public static bool TryGetTranslation(string term, out string translation)
        {
            // Terms come from a CSV file read on first use, and a missing file throws here, unlike
            // I2 Localization, which reads its terms from its language source assets.
            if (terms == null) terms = Load(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv"));
            return terms.TryGetValue(term ?? "", out translation) && !string.IsNullOrEmpty(translation);
        }

        static Dictionary<string, string> Load(string path)
        {
            var found = new Dictionary<string, string>();
            List<List<string>> rows = ParseCsv(File.ReadAllText(path));
            if (rows.Count == 0) return found;
            int english = rows[0].IndexOf("English");
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i].Count > english && rows[i][0].Length > 0) found[rows[i][0]] = rows[i][english];
            }
            return found;
        }

        static List<List<string>> ParseCsv(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (c == '\n')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else if (c != '\r') field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }

    public static class ScriptLocalization
    {
        public static string UI_Loss_NeverGiveUp { get { return Get("UI_Loss_NeverGiveUp"); } }
        public static string UI_Loss_TapToRestart { get { return Get("UI_Loss_TapToRestart"); } }

        static string Get(string term)
        {
            string translation;
            return LocalizationManager.TryGetTranslation(term, out translation) ? translation : term;
        }
    }
}
