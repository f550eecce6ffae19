// The host loop: stands in for the Unity player loop and for the person at the screen. It runs frames on the
// virtual clock (30 frames per second of game time) and reads typed commands, one a line:
//   wait <seconds>         run frames for that much game time
//   tap <path>             pointer down (one frame), then pointer up and click (next frame) on the object at the
//                          path: names from the root joined by '/', or the end of such a path if only one active
//                          object matches (a unique name alone). The EventTrigger entries and Button.onClick of
//                          the nearest object upward that handles the event fire, as Unity's event system does.
//   hold <path> <seconds>  pointer down, wait, pointer up (no click)
//   key <KeyCode>          the key is down (GetKeyDown, GetKey) for one frame, then up (GetKeyUp) for one frame
//   screen                 the game time, the active pages (active objects with a component derived from a class
//                          named UI_Page), every active Text with its content (empty ones left out), and the log
//                          lines since the last screen
//   quit                   Application.Quit
// Lines that are blank or start with '#' are skipped. Everything printed is plain text; errors start with "error:".
// A frame: posted main-thread callbacks, Start, FixedUpdate, pointer events, Update, coroutines, end-of-frame
// coroutines, deferred Destroy, then Application.Quit's teardown if it was asked for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal enum FramePhase { Idle, Running, EndOfFrame }

    public static class Host
    {
        internal const int FramesPerSecond = 30;
        internal static long FrameCount;
        internal static double Now;
        internal static FramePhase Phase;
        internal static bool QuitRequested;
        internal static Thread MainThread = Thread.CurrentThread;
        private static readonly MainThreadContext s_Context = new MainThreadContext();
        private static int s_Depth;
        private static SynchronizationContext s_Saved;

        /// <summary>True once Application.Quit has ended the loop (until Reset).</summary>
        public static bool HasQuit { get; private set; }

        #region Public API
        /// <summary>Drops every object without messages, sets the clock to 0, clears the log, the log handlers,
        /// input, prefabs, PlayerPrefs' cache and the sign-in records, and reads the settings again. The calling thread becomes the main thread.</summary>
        public static void Reset()
        {
            InContext(() =>
            {
                Scene.Clear();
                Coroutines.Clear();
                Factory.Clear();
                Log.Clear();
                s_Context.Clear();
                Application.Reset();
                UnityEngine.Input.Reset();
                Settings.Reset();
                PlayerPrefs.Reset();
                UnityEngine.Social.Reset();
                UnityEngine.Random.Reseed(Settings.Seed);
                FrameCount = 0;
                Now = 0;
                Phase = FramePhase.Idle;
                QuitRequested = false;
                HasQuit = false;
            });
        }

        /// <summary>Runs one command line and returns what it printed.</summary>
        public static string Command(string line)
        {
            var output = new StringWriter();
            InContext(() => Execute(line, output));
            return output.ToString();
        }

        /// <summary>Runs the commands read from input, echoing each ("> line") before what it printed, until the end of
        /// the input or quit; at the end of the input the application quits.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while (!HasQuit && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                    continue;
                output.WriteLine("> " + line.Trim());
                output.Write(Command(line));
                output.Flush();
            }
            if (!HasQuit)
            {
                InContext(() =>
                {
                    Application.Quit();
                    Frame(null);
                });
            }
        }

        /// <summary>Runs frames for that much game time (none for 0).</summary>
        public static void Frames(float seconds)
        {
            InContext(() =>
            {
                int count = (int)Math.Ceiling(seconds * FramesPerSecond - 1e-3);
                for (int i = 0; i < count && !HasQuit; i++)
                    Frame(null);
            });
        }

        /// <summary>Runs engine-side code (building the scene, calling the game) on the main-thread context, as code
        /// inside a frame runs. Exceptions reach the caller.</summary>
        public static void Invoke(Action action) { InContext(action); }

        /// <summary>The scene object at the path (see `tap`), preferring an active one; null if none or ambiguous.</summary>
        public static GameObject Find(string path) { return Resolve(path, false, out _); }
        #endregion

        private static void InContext(Action action)
        {
            if (s_Depth++ == 0)
            {
                s_Saved = SynchronizationContext.Current;
                MainThread = Thread.CurrentThread;
                SynchronizationContext.SetSynchronizationContext(s_Context);
            }
            try
            {
                action();
            }
            finally
            {
                if (--s_Depth == 0)
                    SynchronizationContext.SetSynchronizationContext(s_Saved);
            }
        }

        private static void Frame(Action events)
        {
            if (HasQuit)
                return;
            s_Context.Settle();
            if (FrameCount % 15 == 0)
                s_Context.WaitForBusyThreads();
            FrameCount++;
            Now = (double)FrameCount / FramesPerSecond;
            Phase = FramePhase.Running;
            try
            {
                s_Context.RunPending();
                Scene.StartPhase();
                Scene.UpdatePhase("FixedUpdate");
                if (events != null)
                    Guard(events);
                Scene.UpdatePhase("Update");
                Coroutines.ResumePhase();
                Phase = FramePhase.EndOfFrame;
                Coroutines.EndOfFramePhase();
                Scene.ProcessDestroys();
            }
            finally
            {
                Phase = FramePhase.Idle;
                UnityEngine.Input.EndFrame();
            }
            if (QuitRequested)
            {
                QuitRequested = false;
                Scene.Quit();
                Coroutines.Clear();
                HasQuit = true;
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        #region Commands
        private static void Execute(string line, TextWriter output)
        {
            line = (line ?? string.Empty).Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return;
            if (HasQuit)
            {
                output.WriteLine("error: the application has quit");
                return;
            }
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "wait":
                    if (!TryParseSeconds(rest, out float seconds))
                        output.WriteLine("error: wait needs seconds, e.g. wait 2.5");
                    else
                        Frames(seconds);
                    break;
                case "tap":
                    Tap(rest, 0f, true, output);
                    break;
                case "hold":
                {
                    int last = rest.LastIndexOf(' ');
                    if (last < 0 || !TryParseSeconds(rest.Substring(last + 1), out float held))
                        output.WriteLine("error: hold needs a path and seconds, e.g. hold Canvas/Button 1.5");
                    else
                        Tap(rest.Substring(0, last), held, false, output);
                    break;
                }
                case "key":
                    if (!Enum.TryParse(rest, true, out KeyCode key) || !Enum.IsDefined(typeof(KeyCode), key))
                        output.WriteLine("error: unknown key '" + rest + "' (keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")");
                    else
                        Key(key);
                    break;
                case "screen":
                    Screen(output);
                    break;
                case "quit":
                    Application.Quit();
                    Frame(null);
                    break;
                default:
                    output.WriteLine("error: unknown command '" + command + "' (commands: wait, tap, hold, key, screen, quit)");
                    break;
            }
            if (HasQuit)
                output.WriteLine("the application has quit");
        }

        private static bool TryParseSeconds(string text, out float seconds)
        {
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f;
        }

        private static void Key(KeyCode key)
        {
            UnityEngine.Input.s_Held.Add(key);
            UnityEngine.Input.s_Down.Add(key);
            Frame(null);
            UnityEngine.Input.s_Held.Remove(key);
            UnityEngine.Input.s_Up.Add(key);
            Frame(null);
        }

        private static void Tap(string path, float holdSeconds, bool click, TextWriter output)
        {
            GameObject target = Resolve(path, true, out string error);
            if (target == null)
            {
                output.WriteLine("error: " + error);
                return;
            }
            Vector3 where = target.transform.position;
            var data = new PointerEventData(null) { position = where };
            UnityEngine.Input.s_MousePosition = where;
            UnityEngine.Input.s_Mouse = true;
            UnityEngine.Input.s_MouseDown = true;
            GameObject pressed = null;
            Frame(() => pressed = Dispatch(target, EventTriggerType.PointerDown, data));
            if (holdSeconds > 0f)
                Frames(holdSeconds);
            UnityEngine.Input.s_Mouse = false;
            UnityEngine.Input.s_MouseUp = true;
            Frame(() =>
            {
                Dispatch(Object.IsNull(pressed) ? target : pressed, EventTriggerType.PointerUp, data);
                if (!click)
                    return;
                if (!target.activeInHierarchy)
                    output.WriteLine("note: " + PathOf(target) + " is no longer active; no click");
                else
                    Dispatch(target, EventTriggerType.PointerClick, data);
            });
        }

        /// <summary>Sends the event to the nearest active object, from go upward, that handles it (an EventTrigger; a
        /// Selectable for down/up; a Button for a click), to all its handlers. Returns that object.</summary>
        private static GameObject Dispatch(GameObject go, EventTriggerType type, PointerEventData data)
        {
            for (Transform t = go.transform; t != null; t = t.m_Parent)
            {
                GameObject handler = t.m_GameObject;
                if (!handler.activeInHierarchy)
                    continue;
                bool handled = false;
                foreach (Component c in handler.m_Components.ToArray())
                {
                    if (c is EventTrigger trigger && trigger.isActiveAndEnabled)
                    {
                        handled = true;
                        Guard(() => trigger.Execute(type, data));
                    }
                    else if (c is Selectable selectable && selectable.isActiveAndEnabled)
                    {
                        if (type != EventTriggerType.PointerClick)
                            handled = true;
                        else if (c is Button button)
                        {
                            handled = true;
                            Guard(() => button.OnPointerClick(data));
                        }
                    }
                }
                if (handled)
                    return handler;
            }
            return null;
        }

        private static void Screen(TextWriter output)
        {
            var pages = new List<string>();
            var texts = new List<string>();
            foreach (Transform root in Scene.Roots.ToArray())
            {
                if (!root.m_GameObject.m_ActiveSelf)
                    continue;
                foreach (GameObject go in Scene.Subtree(root.m_GameObject, true))
                {
                    foreach (Component c in go.m_Components)
                    {
                        if (IsPage(c.GetType()))
                        {
                            pages.Add(PathOf(go));
                            break;
                        }
                    }
                    foreach (Component c in go.m_Components)
                    {
                        if (c is Text text && text.isActiveAndEnabled && !string.IsNullOrEmpty(text.text))
                            texts.Add(PathOf(go) + ": " + text.text.Replace("\r", string.Empty).Replace("\n", "\\n"));
                    }
                }
            }
            output.WriteLine("screen at " + Now.ToString("0.00", CultureInfo.InvariantCulture) + " s");
            Section(output, "pages", pages);
            Section(output, "texts", texts);
            Section(output, "log", Log.Take());
        }

        private static void Section(TextWriter output, string title, List<string> lines)
        {
            output.WriteLine(title + ":" + (lines.Count == 0 ? " (none)" : string.Empty));
            foreach (string line in lines)
                output.WriteLine("  " + line);
        }

        private static bool IsPage(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.Name == "UI_Page")
                    return true;
            }
            return false;
        }
        #endregion

        #region Paths
        internal static string PathOf(GameObject go)
        {
            var path = new StringBuilder(go.name);
            for (Transform t = go.transform.m_Parent; t != null; t = t.m_Parent)
                path.Insert(0, t.name + "/");
            return path.ToString();
        }

        /// <summary>The full path, or the only (active) object whose path ends with it.</summary>
        private static GameObject Resolve(string path, bool mustBeActive, out string error)
        {
            error = null;
            path = (path ?? string.Empty).Trim().Trim('/');
            if (path.Length == 0)
            {
                error = "no path given";
                return null;
            }
            var matches = new List<GameObject>();
            foreach (GameObject go in Scene.Objects)
            {
                if (go.m_Destroyed)
                    continue;
                string full = PathOf(go);
                if (full == path || full.EndsWith("/" + path, StringComparison.Ordinal))
                    matches.Add(go);
            }
            List<GameObject> active = matches.FindAll(go => go.activeInHierarchy);
            List<GameObject> pool = active.Count > 0 || mustBeActive ? active : matches;
            if (pool.Count == 1)
                return pool[0];
            List<GameObject> exact = pool.FindAll(go => PathOf(go) == path);
            if (exact.Count == 1)
                return exact[0];
            if (pool.Count > 1)
            {
                var names = new List<string>();
                foreach (GameObject go in pool.GetRange(0, Math.Min(5, pool.Count)))
                    names.Add(PathOf(go));
                error = pool.Count + " active objects match '" + path + "': " + string.Join(", ", names) + (pool.Count > 5 ? ", ..." : string.Empty);
            }
            else
                error = matches.Count > 0 ? "'" + path + "' is not active" : "no object at '" + path + "'";
            return null;
        }
        #endregion
    }
}
