// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: a component knows its GameObject; a behaviour
// can be enabled and disabled (OnEnable/OnDisable on an active object; its coroutines keep running).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

        public T GetComponent<T>()
        {
            return m_GameObject == null ? default(T) : m_GameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        /// <summary>OnEnable has been sent and OnDisable not yet.</summary>
        internal bool m_Live;

        public bool enabled
        {
            get { return m_Enabled; }
            set { StandIn.Scene.SetEnabled(this, value); }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }
}
