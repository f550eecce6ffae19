// Stand-in for UnityEngine.Screen, SleepTimeout, SystemInfo and Handheld: values kept or made up; nothing happens
// (Handheld.Vibrate is printed to the host's log).
// deviceUniqueIdentifier is stable per machine (a hash of the machine name).
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        private static string s_DeviceId;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes("StandIn:" + Environment.MachineName));
                    s_DeviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_DeviceId;
            }
        }

        public static string deviceModel { get { return "StandIn"; } }

        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        /// <summary>Megabytes.</summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }

    public static class Handheld
    {
        public static void Vibrate() { StandIn.Log.Line("[Vibrate]"); }
    }
}
