// Stand-in for Soomla's key-value storage: string values by key, kept in one file under
// Application.persistentDataPath (read on each call), so they are there again after a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Soomla
{
    public static class KeyValueStorage
    {
        private const string FileName = "soomla.kvs";

        /// <summary>
        /// The value kept under key, or null when none is.
        /// </summary>
        public static string GetValue(string key)
        {
            Dictionary<string, string> values = Read();
            return values.ContainsKey(key) ? values[key] : null;
        }

        public static void SetValue(string key, string val)
        {
            Dictionary<string, string> values = Read();
            values[key] = val;
            Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
            File.WriteAllText(FilePath(), JsonSerializer.Serialize(values));
        }

        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath()))
            {
                return new Dictionary<string, string>();
            }
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath()));
        }

        private static string FilePath()
        {
            return Path.Combine(UnityEngine.Application.persistentDataPath, FileName);
        }
    }
}
