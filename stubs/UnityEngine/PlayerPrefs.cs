// Stand-in for UnityEngine.PlayerPrefs (Unity engine): small saved settings, kept in prefs.txt under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();
        private static string s_LoadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
        }

        // Values are stored with a type mark: "i:" for ints, "s:" for strings.
        private static void Load()
        {
            string path = FilePath;
            if (path == s_LoadedFrom)
            {
                return;
            }
            s_LoadedFrom = path;
            s_Values.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                int tab = lines[i].IndexOf('\t');
                if (tab > 0)
                {
                    s_Values[Unescape(lines[i].Substring(0, tab))] = Unescape(lines[i].Substring(tab + 1));
                }
            }
        }

        public static void Save()
        {
            Load();
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in s_Values)
            {
                sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        public static bool HasKey(string key)
        {
            Load();
            return s_Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            Load();
            string v;
            int result;
            if (s_Values.TryGetValue(key, out v) && v.StartsWith("i:") && int.TryParse(v.Substring(2), out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            s_Values[key] = "i:" + value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            Load();
            string v;
            if (s_Values.TryGetValue(key, out v) && v.StartsWith("s:"))
            {
                return v.Substring(2);
            }
            return defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load();
            s_Values[key] = "s:" + value;
            Save();
        }
    }
}
