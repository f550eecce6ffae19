// Stand-in for UnityEngine.GameObject: a named, activatable holder of components; component 0 is its Transform
// (or RectTransform). A new GameObject is an active root of the scene; the placeholder factory makes inactive-
// to-the-scene "assets" (prefabs) that get no messages and that FindObjectOfType never returns.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        /// <summary>A prefab (asset): not in the scene, never active in the hierarchy, gets no messages.</summary>
        internal bool m_IsAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false, false) { }

        internal GameObject(string name, bool rectTransform, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            Transform t = rectTransform ? new RectTransform() : new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            if (!asset)
                Scene.Register(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        /// <summary>Active itself and every parent up to the root; always false for a prefab.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (m_IsAsset || m_Destroyed)
                    return false;
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                        return false;
                }
                return true;
            }
        }

        /// <summary>Activating runs Awake (first time) and OnEnable down the newly active children; deactivating runs
        /// OnDisable and stops their coroutines.</summary>
        public void SetActive(bool value) { Scene.SetActive(this, value); }

        /// <summary>The first component of type T, or null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T found && !c.m_Destroyed)
                    return found;
            }
            return default(T);
        }

        internal Component GetComponent(System.Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            }
            return null;
        }

        /// <summary>Adds T (Awake and OnEnable at once on an active object). Adding a RectTransform replaces the
        /// Transform and keeps the hierarchy.</summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)Scene.AddComponent(this, typeof(T));
        }
    }
}
