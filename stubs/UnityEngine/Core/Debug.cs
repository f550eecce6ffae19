// Stand-in for UnityEngine.Debug and LogType: messages go to the host's log buffer (printed by the `screen`
// command) and, from the main thread, to Application.logMessageReceived.
using System;
using System.Diagnostics;
using StandIn;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }

        /// <summary>As Unity: "Type: message" with the exception's stack trace (used for every caught exception).</summary>
        public static void LogException(Exception exception)
        {
            if (exception == null)
                return;
            string condition = exception.GetType().Name + ": " + exception.Message;
            string stack = exception.StackTrace ?? string.Empty;
            int end = stack.IndexOf('\n');
            string where = (end < 0 ? stack : stack.Substring(0, end)).Trim();
            StandIn.Log.Message(LogType.Exception, condition, stack, where.Length == 0 ? condition : condition + " (" + where + ")");
        }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string stack = type == LogType.Error ? new StackTrace(2, false).ToString() : string.Empty;
            StandIn.Log.Message(type, text, stack);
        }
    }
}
