// Settings of the engine stand-in, read from environment variables (Settings.Reset, called by Host.Reset, reads
// them again; tests may also set the properties directly):
//   STANDIN_DATA_DIR       folder of Application.persistentDataPath and the PlayerPrefs file (PlayerPrefs.json).
//                          Default: "save" under the working directory.
//   STANDIN_OFFLINE        "1", "true" or "yes": Application.internetReachability is NotReachable. Default: reachable.
//   STANDIN_USER_ID        id of the signed-in user (the Social stand-in's localUser).
//                          Default: SystemInfo.deviceUniqueIdentifier, stable per machine.
//   STANDIN_RESOURCES_DIR  folder of the views, Resources/<prefab name>.json. Default: Resources/ in the folder
//                          holding Game.sln, looked for upward from the working directory, then from the program's.
//   STANDIN_SEED           seed of UnityEngine.Random (an integer). Default: 0.
using System;
using System.IO;

namespace StandIn
{
    public static class Settings
    {
        static Settings() { Reset(); }

        public static string DataDir { get; set; }
        public static bool Offline { get; set; }
        public static string UserId { get; set; }
        public static string ResourcesDir { get; set; }
        public static int Seed { get; set; }

        public static void Reset()
        {
            DataDir = Path.GetFullPath(Read("STANDIN_DATA_DIR") ?? "save");
            string offline = Read("STANDIN_OFFLINE");
            Offline = offline != null && (offline == "1" || offline.Equals("true", StringComparison.OrdinalIgnoreCase) || offline.Equals("yes", StringComparison.OrdinalIgnoreCase));
            UserId = Read("STANDIN_USER_ID") ?? UnityEngine.SystemInfo.deviceUniqueIdentifier;
            string resources = Read("STANDIN_RESOURCES_DIR");
            ResourcesDir = resources != null ? Path.GetFullPath(resources) : FindResources();
            Seed = int.TryParse(Read("STANDIN_SEED"), out int seed) ? seed : 0;
        }

        private static string Read(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        private static string FindResources()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "Game.sln")))
                        return Path.Combine(dir.FullName, "Resources");
                }
            }
            return null;
        }
    }
}
