// Stand-in for UnityEngine.Animator: records what it is told (the state played, the bools); nothing animates.
// The clip's animation events come from a view ("events": [{"time": 2, "functionName": "Set_AnimationEvent",
// "floatParameter": 2}]): each time the object becomes active they fire at their time, calling that function on
// the scripts of this object, as Unity's animation events do.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [System.Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public float floatParameter;
    }

    public class Animator : MonoBehaviour
    {
        internal string m_State;
        internal bool m_Playing;
        internal readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        [SerializeField] internal List<AnimationEvent> events = new List<AnimationEvent>();

        public void Play(string stateName)
        {
            m_State = stateName;
            m_Playing = true;
        }

        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        public void StopPlayback() { m_Playing = false; }

        private void OnEnable()
        {
            if (events.Count > 0)
                StartCoroutine(Events());
        }

        private IEnumerator Events()
        {
            float start = Time.time;
            var due = new List<AnimationEvent>(events);
            due.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (AnimationEvent e in due)
            {
                yield return new WaitForSeconds(e.time - (Time.time - start));
                foreach (Component c in gameObject.m_Components.ToArray())
                {
                    MethodInfo m = c is MonoBehaviour && c != this ? c.GetType().GetMethod(e.functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
                    if (m == null)
                        continue;
                    try
                    {
                        m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { e.floatParameter } : null);
                    }
                    catch (TargetInvocationException ex)
                    {
                        Debug.LogException(ex.InnerException ?? ex);
                    }
                }
            }
        }
    }
}
