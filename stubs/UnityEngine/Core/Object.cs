// Stand-in for UnityEngine.Object: the base of every engine object. A destroyed object compares equal to null
// and tests false ("fake null"); the hash code is a stable per-instance id. Instantiate, Destroy and
// FindObjectOfType hand on to the stand-in's scene (StandIn.Scene, StandIn.Cloning).
using System.Threading;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextId;

        internal int m_InstanceID = Interlocked.Increment(ref s_NextId);
        internal bool m_Destroyed;
        private string m_Name = string.Empty;

        public Object() { }

        /// <summary>A component's name is its GameObject's name, as in Unity.</summary>
        public string name
        {
            get { return (this is Component c && c.m_GameObject is GameObject go) ? go.name : m_Name; }
            set
            {
                if (this is Component c && c.m_GameObject is GameObject go)
                    go.name = value;
                else
                    m_Name = value ?? string.Empty;
            }
        }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return m_InstanceID; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Clones a GameObject or a component's GameObject with its whole hierarchy; an asset is copied.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloning.Instantiate(original);
        }

        /// <summary>Destroys the object at the end of the frame (OnDisable, then OnDestroy, children included).</summary>
        public static void Destroy(Object obj) { Scene.Destroy(obj); }

        /// <summary>The old name of Destroy. As in Unity, a Transform is not destroyed: an error is logged.</summary>
        public static void DestroyObject(Object obj) { Scene.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>The first live component of that type on an active scene object, Awake or not; never a prefab.</summary>
        public static Object FindObjectOfType(System.Type type) { return Scene.FindObjectOfType(type); }

        /// <summary>A copy of an asset (non-scene object) with a new identity.</summary>
        internal Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_InstanceID = Interlocked.Increment(ref s_NextId);
            return copy;
        }
    }
}
