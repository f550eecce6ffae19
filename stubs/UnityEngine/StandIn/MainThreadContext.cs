// Part of the engine stand-in: the main thread's SynchronizationContext, current while the host runs frames.
// Callbacks posted from other threads (WebClient completions, ...) run on the main thread at the start of the next
// frame. So that results arrive at a repeatable point of game time, the host waits (real time) before a frame:
// - while asynchronous operations started under this context are out and nothing has been posted; after 3 s it
//   stops waiting until no operation is out any more (an unreachable server does not hold the game up for long);
// - while another thread of the process is busy (Linux: /proc/self/task), checked every 15 frames; a thread busy
//   for 3 s turns this wait off until Host.Reset.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Debug = UnityEngine.Debug;

namespace StandIn
{
    internal sealed class MainThreadContext : SynchronizationContext
    {
        private const int WaitLimitMs = 3000;
        private readonly object m_Gate = new object();
        private readonly Queue<(SendOrPostCallback, object)> m_Queue = new Queue<(SendOrPostCallback, object)>();
        private int m_Pending;
        private bool m_Stalled;
        private bool m_ThreadsIgnored;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (m_Gate)
            {
                m_Queue.Enqueue((d, state));
                Monitor.PulseAll(m_Gate);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Host.MainThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(s =>
                {
                    try { d(s); }
                    finally { done.Set(); }
                }, state);
                done.Wait();
            }
        }

        public override void OperationStarted()
        {
            lock (m_Gate)
                m_Pending++;
        }

        public override void OperationCompleted()
        {
            lock (m_Gate)
            {
                m_Pending = Math.Max(0, m_Pending - 1);
                if (m_Pending == 0)
                    m_Stalled = false;
                Monitor.PulseAll(m_Gate);
            }
        }

        public override SynchronizationContext CreateCopy() { return this; }

        /// <summary>Runs the callbacks posted so far (those they post wait for the next frame).</summary>
        internal void RunPending()
        {
            (SendOrPostCallback, object)[] work;
            lock (m_Gate)
            {
                work = m_Queue.ToArray();
                m_Queue.Clear();
            }
            foreach ((SendOrPostCallback callback, object state) in work)
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>Waits while operations are out and nothing has been posted yet.</summary>
        internal void Settle()
        {
            var clock = Stopwatch.StartNew();
            lock (m_Gate)
            {
                while (m_Queue.Count == 0 && m_Pending > 0 && !m_Stalled)
                {
                    int left = WaitLimitMs - (int)clock.ElapsedMilliseconds;
                    if (left <= 0)
                    {
                        m_Stalled = true;
                        Log.Note(m_Pending + " asynchronous operation(s) still out after " + WaitLimitMs / 1000 + " s; frames go on without waiting until none is out.");
                        break;
                    }
                    Monitor.Wait(m_Gate, left);
                }
            }
        }

        /// <summary>Waits until no other thread of the process is running (Linux only). After a wait that reaches the
        /// limit (some thread is always busy) it waits no more until Host.Reset.</summary>
        internal void WaitForBusyThreads()
        {
            if (m_ThreadsIgnored || !OperatingSystem.IsLinux())
                return;
            var clock = Stopwatch.StartNew();
            while (OtherThreadRunning())
            {
                if (clock.ElapsedMilliseconds >= WaitLimitMs)
                {
                    m_ThreadsIgnored = true;
                    Log.Note("another thread stayed busy for " + WaitLimitMs / 1000 + " s; frames no longer wait for busy threads.");
                    return;
                }
                Thread.Sleep(1);
            }
        }

        private static bool OtherThreadRunning()
        {
            try
            {
                string self = Path.GetFileName(new FileInfo("/proc/thread-self").LinkTarget ?? string.Empty);
                foreach (string task in Directory.GetDirectories("/proc/self/task"))
                {
                    if (Path.GetFileName(task) == self)
                        continue;
                    string stat = File.ReadAllText(Path.Combine(task, "stat"));
                    int close = stat.LastIndexOf(')');
                    if (close > 0 && close + 2 < stat.Length && (stat[close + 2] == 'R' || stat[close + 2] == 'D'))
                        return true;
                }
            }
            catch (Exception)
            {
                // A thread ended while being looked at, or no /proc: treat as quiet.
            }
            return false;
        }

        internal void Clear()
        {
            lock (m_Gate)
            {
                m_Queue.Clear();
                m_Pending = 0;
                m_Stalled = false;
            }
            m_ThreadsIgnored = false;
        }
    }
}
