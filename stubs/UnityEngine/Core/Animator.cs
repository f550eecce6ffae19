// Stand-in for UnityEngine.Animator: records what it is told (the state played, the bools); nothing animates and
// no animation event fires by itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal string m_State;
        internal bool m_Playing;
        internal readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void Play(string stateName)
        {
            m_State = stateName;
            m_Playing = true;
        }

        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        public void StopPlayback() { m_Playing = false; }
    }
}
