// Part of the engine stand-in: the coroutine scheduler. A coroutine runs to its first yield when started, then
// resumes after Update on the frame its yield allows: null (next frame), WaitForSeconds (the due time is kept
// here, so a reused instance works; next frame at the earliest), WaitForEndOfFrame (end-of-frame phase), a
// Coroutine handle (when that one ends), an AsyncOperation (when done), or a nested IEnumerator (run to its
// end first, starting at once). An exception ends the coroutine and is logged.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal sealed class Routine
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine, Operation }

        internal MonoBehaviour Owner;
        internal IEnumerator Root;
        internal readonly List<IEnumerator> Stack = new List<IEnumerator>();
        internal Wait Kind;
        internal long Frame;
        internal float Due;
        internal Routine Awaited;
        internal AsyncOperation Operation;
        internal bool Done;
    }

    internal static class Coroutines
    {
        private static readonly List<Routine> s_Routines = new List<Routine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }
            if (Object.IsNull(owner) || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner == null ? "null" : owner.name) + "' is inactive!");
                return null;
            }
            var r = new Routine { Owner = owner, Root = routine };
            r.Stack.Add(routine);
            s_Routines.Add(r);
            var handle = new Coroutine(r);
            Step(r);
            return handle;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return;
            foreach (Routine r in s_Routines.ToArray())
            {
                if (r.Owner != (object)owner)
                    continue;
                int index = r.Stack.IndexOf(routine);
                if (index == 0)
                    Kill(r);
                else if (index > 0)
                {
                    // A nested enumerator: drop it (and what it runs); its parent goes on next frame.
                    r.Stack.RemoveRange(index, r.Stack.Count - index);
                    r.Kind = Routine.Wait.NextFrame;
                    r.Frame = Host.FrameCount + 1;
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (r.Owner == (object)owner)
                    Kill(r);
            }
        }

        internal static void Clear()
        {
            foreach (Routine r in s_Routines)
                r.Done = true;
            s_Routines.Clear();
        }

        private static void Kill(Routine r)
        {
            r.Done = true;
            s_Routines.Remove(r);
        }

        /// <summary>Runs the routine until it yields something to wait for, or ends.</summary>
        private static void Step(Routine r)
        {
            while (!r.Done)
            {
                IEnumerator top = r.Stack[r.Stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Kill(r);
                    Debug.LogException(e);
                    return;
                }
                if (r.Done)
                    return;
                if (r.Stack.Count == 0 || r.Stack[r.Stack.Count - 1] != top)
                    continue; // stopped a nested enumerator of its own
                if (!moved)
                {
                    r.Stack.RemoveAt(r.Stack.Count - 1);
                    if (r.Stack.Count == 0)
                    {
                        Kill(r);
                        return;
                    }
                    continue;
                }

                object yielded = top.Current;
                r.Frame = Host.FrameCount + 1;
                switch (yielded)
                {
                    case IEnumerator nested:
                        r.Stack.Add(nested);
                        continue;
                    case WaitForSeconds wait:
                        r.Kind = Routine.Wait.Seconds;
                        r.Due = Time.time + wait.m_Seconds;
                        break;
                    case WaitForEndOfFrame _:
                        r.Kind = Routine.Wait.EndOfFrame;
                        if (Host.Phase == FramePhase.Running)
                            r.Frame = Host.FrameCount;
                        break;
                    case Coroutine other:
                        r.Kind = Routine.Wait.Routine;
                        r.Awaited = other.m_Routine;
                        break;
                    case AsyncOperation operation:
                        r.Kind = Routine.Wait.Operation;
                        r.Operation = operation;
                        break;
                    default:
                        r.Kind = Routine.Wait.NextFrame;
                        break;
                }
                return;
            }
        }

        /// <summary>After Update: every coroutine whose wait is over moves on.</summary>
        internal static void ResumePhase()
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (r.Done || r.Kind == Routine.Wait.EndOfFrame || Host.FrameCount < r.Frame)
                    continue;
                bool ready = r.Kind switch
                {
                    Routine.Wait.Seconds => Time.time >= r.Due,
                    Routine.Wait.Routine => r.Awaited == null || r.Awaited.Done,
                    Routine.Wait.Operation => r.Operation == null || r.Operation.isDone,
                    _ => true,
                };
                if (ready)
                    Step(r);
            }
        }

        internal static void EndOfFramePhase()
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (!r.Done && r.Kind == Routine.Wait.EndOfFrame && r.Frame <= Host.FrameCount)
                    Step(r);
            }
        }
    }
}
