// Stand-in for UnityEngine.PlayerPrefs: string preferences kept in PlayerPrefs.json in StandIn.Settings.DataDir,
// written at every change and read again after Host.Reset.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keeps string preferences only. It rewrites the whole JSON file on each SetString, and on a
    /// DeleteKey that removes a key, where Unity writes its own store on Save or at quit. A file
    /// that is not valid JSON is read as empty.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly object s_Lock = new object();
        private static Dictionary<string, string> s_Values;

        private static string FilePath { get { return Path.Combine(StandIn.Settings.DataDir, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        try
                        {
                            s_Values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? s_Values;
                        }
                        catch (JsonException)
                        {
                            StandIn.Log.Note("PlayerPrefs: " + FilePath + " is not valid JSON; starting empty.");
                        }
                    }
                }
                return s_Values;
            }
        }

        /// <summary>The stored string, or "" when the key is not set.</summary>
        public static string GetString(string key)
        {
            lock (s_Lock)
                return Values.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            lock (s_Lock)
            {
                Values[key] = value ?? string.Empty;
                Save();
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                if (Values.Remove(key))
                    Save();
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(StandIn.Settings.DataDir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values, new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static void Reset()
        {
            lock (s_Lock)
                s_Values = null;
        }
    }
}
