// Stand-in for UnityEngine.MonoBehaviour and the coroutine types (YieldInstruction, Coroutine, WaitForSeconds,
// WaitForEndOfFrame). Messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy,
// OnApplicationQuit) are found by name on the runtime type (StandIn.Messages); coroutines run in StandIn.Coroutines.
using System.Collections;
using StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>Runs the routine up to its first yield now; on an inactive object logs an error and returns null.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }

        /// <summary>Stops the coroutine started with this very enumerator; an unknown one is ignored.</summary>
        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }

        public void StopAllCoroutines() { Coroutines.StopAll(this); }
    }

    public class YieldInstruction
    {
    }

    /// <summary>The handle StartCoroutine returns; yielding it waits until that coroutine ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Routine m_Routine;

        internal Coroutine(Routine routine) { m_Routine = routine; }
    }

    /// <summary>Waits that much game time from the moment it is yielded (so one instance can be yielded again).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Resumes after every Update and coroutine of the frame, before the deferred Destroy.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
