// Stand-in for Unity's PlayerPrefs: typed key/value settings kept in persistentDataPath/prefs.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Keys with int, float or string values. The file holds one "type key value" line per key
    /// (key and value URL-escaped); it is written on each change and re-read when the folder changes.
    /// A getter of the wrong type, or of a missing key, gives the default (0, 0f or "").
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
        }

        /// <summary>The current folder's keys, read from its file when the folder has changed.</summary>
        private static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    values.Clear();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] parts = line.Split(' ');
                            if (parts.Length == 3)
                            {
                                string key = Uri.UnescapeDataString(parts[1]);
                                string text = Uri.UnescapeDataString(parts[2]);
                                values[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                                    : parts[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture)
                                    : (object)text;
                            }
                        }
                    }
                }
                return values;
            }
        }

        private static T Get<T>(string _key, T _default)
        {
            return Values.TryGetValue(_key, out object v) && v is T t ? t : _default;
        }

        private static void Set(string _key, object _value)
        {
            Values[_key] = _value;
            Save();
        }

        public static int GetInt(string _key, int _defaultValue = 0)
        {
            return Get(_key, _defaultValue);
        }

        public static float GetFloat(string _key, float _defaultValue = 0f)
        {
            return Get(_key, _defaultValue);
        }

        public static string GetString(string _key, string _defaultValue = "")
        {
            return Get(_key, _defaultValue);
        }

        public static void SetInt(string _key, int _value)
        {
            Set(_key, _value);
        }

        public static void SetFloat(string _key, float _value)
        {
            Set(_key, _value);
        }

        public static void SetString(string _key, string _value)
        {
            Set(_key, _value);
        }

        public static bool HasKey(string _key)
        {
            return Values.ContainsKey(_key);
        }

        /// <summary>Writes every key to the file.</summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string text = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(type + " " + Uri.EscapeDataString(kv.Key) + " " + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }
}
