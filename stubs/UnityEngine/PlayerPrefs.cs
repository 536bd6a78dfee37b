// Stand-in for the Unity engine: PlayerPrefs, kept in a text file so that progress lasts from one
// run to the next. The file's path is the setting PLAYERPREFS_PATH (default: playerprefs.txt in
// the working folder); the host may also set Path before the first read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps values in memory and rewrites the whole file, sorted by key with each entry's type and
    /// escaped text, only after a value was set or Save was called; Runtime flushes at every end of
    /// frame, so changes reach the file without Save, unlike Unity, which writes on Save or quit.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool dirty;
        static string path;

        public static string Path
        {
            get { return path ?? (path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"); }
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(Path))
                    foreach (var line in File.ReadAllLines(Path))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        string value = Uri.UnescapeDataString(parts[2]);
                        values[Uri.UnescapeDataString(parts[1])] = parts[0] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
                            : parts[0] == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                    }
                return values;
            }
        }

        /// <summary>Every saved key with its type and value, in key order.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return Values.OrderBy(p => p.Key, StringComparer.Ordinal); } }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }
        static void Set(string key, object value) { Values[key] = value; dirty = true; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void Save() { dirty = true; Flush(); }

        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            File.WriteAllLines(Path, All.Select(p => string.Join("\t",
                p.Value is int ? "int" : p.Value is float ? "float" : "string", Uri.EscapeDataString(p.Key),
                Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
        }
    }
}
