// Stand-in for Unity's PlayerPrefs: a plain engine that lets the game's scripts run on Mono. No
// rendering, physics or sound output. Values live in memory and in a UTF-8 text file
// (Engine.PlayerPrefsFile), one `type<TAB>key<TAB>value` line each, written by Save().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string IntType = "int", FloatType = "float", StringType = "string";
        static Dictionary<string, KeyValuePair<string, string>> s_Values;
        static string s_LoadedFrom;

        internal static void DropCache()
        {
            s_Values = null;
            s_LoadedFrom = null;
        }

        // Read lazily, and again when Engine.PlayerPrefsFile changes.
        static Dictionary<string, KeyValuePair<string, string>> Values
        {
            get
            {
                string path = Engine.PlayerPrefsFile;
                if (s_Values != null && s_LoadedFrom == path)
                    return s_Values;
                s_Values = new Dictionary<string, KeyValuePair<string, string>>();
                s_LoadedFrom = path;
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3)
                            s_Values[Unescape(parts[1])] = new KeyValuePair<string, string>(parts[0], Unescape(parts[2]));
                    }
                }
                return s_Values;
            }
        }

        static string Get(string key, string type)
        {
            KeyValuePair<string, string> entry;
            return Values.TryGetValue(key, out entry) && entry.Key == type ? entry.Value : null;
        }

        static void Set(string key, string type, string value) { Values[key] = new KeyValuePair<string, string>(type, value); }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            string s = Get(key, IntType);
            return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, IntType, value.ToString(CultureInfo.InvariantCulture)); }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            string s = Get(key, FloatType);
            return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value) { Set(key, FloatType, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue) { return Get(key, StringType) ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, StringType, value ?? ""); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, KeyValuePair<string, string>> e in Values)
                sb.Append(e.Value.Key).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
            string path = Path.GetFullPath(s_LoadedFrom);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
