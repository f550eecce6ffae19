// Part of the engine stand-in: the host's log buffer. Debug.Log*, caught exceptions, Application.OpenURL and the
// stand-in's own notes are kept here, one line each, until the host's `screen` command prints and clears them.
// Debug messages logged on the main thread also go to Application.logMessageReceived (not re-entered from a
// handler: what a handler logs is only kept).
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace StandIn
{
    internal static class Log
    {
        private const int MaxLines = 5000;
        private static readonly List<string> s_Lines = new List<string>();
        private static int s_Dropped;
        [ThreadStatic] private static bool t_Dispatching;

        internal static void Line(string line)
        {
            lock (s_Lines)
            {
                if (s_Lines.Count >= MaxLines)
                {
                    s_Lines.RemoveAt(0);
                    s_Dropped++;
                }
                s_Lines.Add(line);
            }
        }

        /// <summary>A remark of the stand-in itself (a view that does not fit, ...); the game does not see it.</summary>
        internal static void Note(string text) { Line("[StandIn] " + text); }

        internal static void Message(LogType type, string condition, string stackTrace, string shown = null)
        {
            Line("[" + type + "] " + (shown ?? condition));
            if (t_Dispatching || Thread.CurrentThread != Host.MainThread)
                return;
            t_Dispatching = true;
            try
            {
                Application.InvokeLogCallbacks(condition, stackTrace, type);
            }
            finally
            {
                t_Dispatching = false;
            }
        }

        internal static List<string> Take()
        {
            lock (s_Lines)
            {
                var lines = new List<string>(s_Lines);
                if (s_Dropped > 0)
                    lines.Insert(0, "[StandIn] " + s_Dropped + " older log lines dropped");
                s_Lines.Clear();
                s_Dropped = 0;
                return lines;
            }
        }

        internal static void Clear()
        {
            lock (s_Lines)
            {
                s_Lines.Clear();
                s_Dropped = 0;
            }
        }
    }
}
