// Engine stand-in: saved settings; in memory unless the host names a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string filePath;

        // One line a key: type letter (i, f, s), key, value; key and value escaped.
        public static string FilePath
        {
            get { return filePath; }
            // Not part of Unity's PlayerPrefs: an existing file replaces all held values, while
            // null or a missing file keeps them.
            set
            {
                filePath = value;
                if (value == null || !File.Exists(value))
                {
                    return;
                }
                values.Clear();
                foreach (string line in File.ReadAllLines(value))
                {
                    string[] p = line.Split(' ');
                    if (p.Length != 3)
                    {
                        continue;
                    }
                    string key = Uri.UnescapeDataString(p[1]);
                    string text = Uri.UnescapeDataString(p[2]);
                    if (p[0] == "i")
                    {
                        values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                    }
                    else if (p[0] == "f")
                    {
                        values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        values[key] = text;
                    }
                }
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value ?? "";
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static void Save()
        {
            // Without FilePath nothing is written, whereas Unity stores the settings in the
            // platform's storage.
            if (filePath == null)
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string text = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                if (kv.Value is float)
                {
                    text = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                lines.Add(type + " " + Uri.EscapeDataString(kv.Key) + " " + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(filePath, lines);
        }
    }
}
