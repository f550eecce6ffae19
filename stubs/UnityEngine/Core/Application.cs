// Stand-in for UnityEngine.Application (with LogCallback, NetworkReachability, RuntimePlatform, SystemLanguage):
// the log event, Quit (the host loop ends after the frame), OpenURL (printed to the host's log), and the
// platform facts: LinuxPlayer, version 1.0.0, English, data in StandIn.Settings.DataDir, reachable unless
// StandIn.Settings.Offline.
using System.IO;
using StandIn;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        OSXDashboardPlayer = 4,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        tvOS = 31
    }

    public enum SystemLanguage
    {
        English = 10,
        Korean = 23
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Messages logged on the main thread (Debug.Log*, caught exceptions).</summary>
        public static event LogCallback logMessageReceived;

        private static int s_TargetFrameRate = -1;

        /// <summary>Kept only: the host loop runs 30 frames per second of game time.</summary>
        public static int targetFrameRate { get { return s_TargetFrameRate; } set { s_TargetFrameRate = value; } }

        public static NetworkReachability internetReachability
        {
            get { return Settings.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string version { get { return "1.0.0"; } }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        /// <summary>The folder StandIn.Settings.DataDir names; created when asked for.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Settings.DataDir);
                return Settings.DataDir;
            }
        }

        /// <summary>Ends the host loop after the current frame: OnApplicationQuit, then OnDisable and OnDestroy for all.</summary>
        public static void Quit() { Host.QuitRequested = true; }

        /// <summary>Nothing is opened: the URL is printed to the host's log.</summary>
        public static void OpenURL(string url) { StandIn.Log.Line("[OpenURL] " + url); }

        internal static void InvokeLogCallbacks(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null)
                return;
            foreach (LogCallback handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(condition, stackTrace, type);
                }
                catch (System.Exception e)
                {
                    StandIn.Log.Line("[Exception] in a logMessageReceived handler: " + e.GetType().Name + ": " + e.Message);
                }
            }
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            s_TargetFrameRate = -1;
        }
    }
}
