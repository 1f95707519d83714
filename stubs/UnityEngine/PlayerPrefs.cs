// Stand-in for UnityEngine.PlayerPrefs (Unity engine): small saved settings, kept in prefs.txt under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> s_Values = new Dictionary<string, int>();
        private static string s_LoadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
        }

        // One "key=value" a line.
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
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.LastIndexOf('=');
                int value;
                if (equals > 0 && int.TryParse(line.Substring(equals + 1), out value))
                {
                    s_Values[line.Substring(0, equals)] = value;
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            Load();
            int value;
            return s_Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            s_Values[key] = value;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, int> pair in s_Values)
            {
                sb.Append(pair.Key).Append('=').Append(pair.Value).Append('\n');
            }
            // Every SetInt rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until PlayerPrefs.Save or application quit.
            File.WriteAllText(FilePath, sb.ToString());
        }
    }
}
