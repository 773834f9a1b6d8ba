// Stand-in for Unity's PlayerPrefs: typed key/value pairs in the text file PlayerPrefs.txt in
// Application.persistentDataPath, written on every change. One line a key: KEY<TAB>int|float|string<TAB>VALUE,
// with backslash, tab and line breaks in keys and values written as \\, \t, \n and \r.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unlike this stub, Unity keeps these values in the registry on Windows and in a plist file on
    /// macOS.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFile;

        // Loads the file of the current persistent folder when that folder has changed.
        static void Sync()
        {
            string file = Path.Combine(Application.persistentDataPath, FileName);
            if (file == loadedFile)
            {
                return;
            }
            loadedFile = file;
            values = new Dictionary<string, object>();
            if (!File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[0]);
                string text = Unescape(parts[2]);
                if (parts[1] == "int")
                {
                    values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                }
                else if (parts[1] == "float")
                {
                    values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    values[key] = text;
                }
            }
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "int" : (pair.Value is float ? "float" : "string");
                string text = pair.Value is float
                    ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture)
                    : System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(Escape(pair.Key)).Append('\t').Append(kind).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(loadedFile, sb.ToString());
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            Sync();
            values[key] = value;
            Write();
        }

        // A key stored with another type reads as the default, as in Unity.
        static T Get<T>(string key, T defaultValue)
        {
            Sync();
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }

        public static bool HasKey(string key)
        {
            Sync();
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Sync();
            values.Clear();
            Write();
        }

        // Every change is already written.
        public static void Save()
        {
            Sync();
            Write();
        }
    }
}
