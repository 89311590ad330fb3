// Stand-in of the Unity engine (the engine cannot run here): PlayerPrefs kept in a JSON file, so
// that a saved board and level outlive the program.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static string filePath = "PlayerPrefs.json";
        static Store store;

        /// <summary>Host side: the file the prefs are kept in (read again on the next access).</summary>
        public static string FilePath
        {
            get => filePath;
            set { filePath = value; store = null; }
        }

        static Store Data => store ??= File.Exists(filePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(filePath)) : new Store();

        static void Save() => File.WriteAllText(filePath, JsonConvert.SerializeObject(Data, Formatting.Indented));

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>A missing key with a null default gives "".</summary>
        public static string GetString(string key, string defaultValue = "") =>
            Data.strings.TryGetValue(key, out string v) ? v : defaultValue ?? "";

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Data.strings[key] = value;
            Save();
        }
    }
}
