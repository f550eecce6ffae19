/*
 * Wraps Unity's Debug logging so that each message gets a "▷ " prefix and calls can be stripped at
 * build time. Every Log, LogWarning and LogError overload is Conditional on USE_DEBUG, so the
 * compiler drops calls to it, including evaluation of their arguments, wherever the calling code
 * lacks that symbol. The params overloads join their pieces before prefixing. The context
 * overloads pass a Unity object through so the console entry can point at it.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public static class G_Debug
{
    /// <summary>
    /// This property is not conditional, so callers can still branch on Unity's debug-build flag
    /// when USE_DEBUG is off.
    /// </summary>
    public static bool isDebugBuild
    {
        get
        {
            return Debug.isDebugBuild;
        }
    }

    /// <summary>
    /// When USE_DEBUG is not defined at the call site, costly argument expressions such as string
    /// building are never run.
    /// </summary>
    [Conditional("USE_DEBUG")]
    public static void Log(object message)
    {
        Debug.Log("▷ " + message);
    }

    [Conditional("USE_DEBUG")]
    public static void Log(object message, UnityEngine.Object context)
    {
        Debug.Log("▷ " + message, context);
    }

    [Conditional("USE_DEBUG")]
    public static void LogWarning(object message)
    {
        Debug.LogWarning("▷ " + message);
    }

    [Conditional("USE_DEBUG")]
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        Debug.LogWarning("▷ " + message, context);
    }

    [Conditional("USE_DEBUG")]
    public static void LogError(object message)
    {
        Debug.LogError("▷ " + message);
    }

    [Conditional("USE_DEBUG")]
    public static void LogError(object message, UnityEngine.Object context)
    {
        Debug.LogError("▷ " + message, context);
    }

    [Conditional("USE_DEBUG")]
    public static void Log(params object[] messageArray)
    {
        // string.Concat joins with no separator, so Log("hp=", 5) prints "▷ hp=5", and null items
        // add nothing.
        Debug.Log("▷ " + string.Concat(messageArray));
    }

    [Conditional("USE_DEBUG")]
    public static void Log(UnityEngine.Object context, params object[] messageArray)
    {
        Debug.Log("▷ " + string.Concat(messageArray), context);
    }

    [Conditional("USE_DEBUG")]
    public static void LogWarning(params object[] messageArray)
    {
        Debug.LogWarning("▷ " + string.Concat(messageArray));
    }

    [Conditional("USE_DEBUG")]
    public static void LogWarning(UnityEngine.Object context, params object[] messageArray)
    {
        Debug.LogWarning("▷ " + string.Concat(messageArray), context);
    }

    [Conditional("USE_DEBUG")]
    public static void LogError(params object[] messageArray)
    {
        Debug.LogError("▷ " + string.Concat(messageArray));
    }

    [Conditional("USE_DEBUG")]
    public static void LogError(UnityEngine.Object context, params object[] messageArray)
    {
        Debug.LogError("▷ " + string.Concat(messageArray), context);
    }

}
