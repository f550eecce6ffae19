// Part of the engine stand-in: the scene. Keeps the live GameObjects (creation order) and the root order, and
// does what the engine does to them: AddComponent, SetActive and enabled (Awake, OnEnable, OnDisable, coroutines
// stopped), reparenting, the per-frame Start/FixedUpdate/Update, deferred Destroy (OnDisable then OnDestroy,
// children included), FindObjectOfType, and the teardown at Application.Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// Scene state sits in four static lists that the methods share: Objects and Roots, the
    /// Transform lists that Siblings returns, s_Ticking (filled by Track from AddComponent and
    /// RegisterTree), and the destroy queue. Activation changes compare activeInHierarchy before
    /// and after the change, then walk the active subtree with Activate or Deactivate. The live,
    /// m_Awoken, m_Started and m_Destroyed flags keep Awake, OnEnable and Start from repeating. The
    /// frame phases and the teardown loops iterate over copies of these lists, so behaviours may
    /// add or destroy objects from inside a message. ProcessDestroys keeps draining the queue in
    /// batches until it is empty, so objects that OnDestroy destroys go in the same frame. Quit
    /// sends OnApplicationQuit, destroys each root, then runs Clear.
    /// </summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Transform> Roots = new List<Transform>();
        /// <summary>Scene behaviours that still wait for Start or have FixedUpdate/Update.</summary>
        private static readonly List<MonoBehaviour> s_Ticking = new List<MonoBehaviour>();
        private static readonly List<Object> s_DestroyQueue = new List<Object>();

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
            if (go.transform.m_Parent == null)
                Roots.Add(go.transform);
        }

        /// <summary>Puts prefab objects (just cloned) into the scene.</summary>
        internal static void RegisterTree(GameObject root)
        {
            foreach (GameObject go in Subtree(root, false))
            {
                go.m_IsAsset = false;
                Objects.Add(go);
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour mb)
                        Track(mb);
                }
            }
            if (root.transform.m_Parent == null)
                Roots.Add(root.transform);
        }

        private static void Track(MonoBehaviour mb)
        {
            if (Messages.Has(mb, "Start") || Messages.Has(mb, "Update") || Messages.Has(mb, "FixedUpdate"))
                s_Ticking.Add(mb);
            else
                mb.m_Started = true;
        }

        /// <summary>The list a transform is ordered in: its parent's children, or the scene roots.</summary>
        internal static List<Transform> Siblings(Transform t)
        {
            if (t.m_Parent != null)
                return t.m_Parent.m_Children;
            return t.m_GameObject.m_IsAsset ? null : Roots;
        }

        /// <summary>The object and its children, depth first; onlyActive skips the children that are inactive themselves.</summary>
        internal static List<GameObject> Subtree(GameObject root, bool onlyActive)
        {
            var list = new List<GameObject>();
            void Walk(Transform t)
            {
                list.Add(t.m_GameObject);
                foreach (Transform child in t.m_Children.ToArray())
                {
                    if (!onlyActive || child.m_GameObject.m_ActiveSelf)
                        Walk(child);
                }
            }
            Walk(root.transform);
            return list;
        }

        #region Components and activation
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (Object.IsNull(go))
                return null;
            if (type == typeof(Transform))
                return go.transform;
            if (type == typeof(RectTransform))
                return go.transform as RectTransform ?? ReplaceWithRect(go);
            if (type.IsAbstract)
            {
                Debug.LogError("AddComponent: cannot add the abstract class " + type.Name + " to '" + go.name + "'.");
                return null;
            }

            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (Exception e)
            {
                Debug.LogException(e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return null;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            Serialization.EnsureDefaults(c, 0);

            if (!go.m_IsAsset && c is MonoBehaviour mb)
            {
                Track(mb);
                if (go.activeInHierarchy)
                    Wake(mb);
            }
            return c;
        }

        private static RectTransform ReplaceWithRect(GameObject go)
        {
            Transform old = go.transform;
            var rect = new RectTransform();
            rect.m_GameObject = go;
            rect.m_LocalPosition = old.m_LocalPosition;
            rect.m_LocalRotation = old.m_LocalRotation;
            rect.m_LocalScale = old.m_LocalScale;
            rect.m_Parent = old.m_Parent;
            rect.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rect.m_Children)
                child.m_Parent = rect;

            List<Transform> siblings = Siblings(old);
            if (siblings != null)
            {
                int index = siblings.IndexOf(old);
                if (index >= 0)
                    siblings[index] = rect;
            }
            go.m_Components[0] = rect;
            old.m_Destroyed = true;
            return rect;
        }

        /// <summary>Awake (once) then OnEnable (if enabled), while the object stays active.</summary>
        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Send(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_Live && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_Live = true;
                Messages.Send(mb, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_Live)
                return;
            mb.m_Live = false;
            Messages.Send(mb, "OnDisable");
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (Object.IsNull(go) || go.m_ActiveSelf == value)
                return;
            bool before = go.activeInHierarchy;
            go.m_ActiveSelf = value;
            bool after = go.activeInHierarchy;
            if (!before && after)
                Activate(go);
            else if (before && !after)
                Deactivate(go);
        }

        /// <summary>Awake and OnEnable per component, down the children that are now active.</summary>
        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in Subtree(root, true))
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy)
                        Wake(mb);
                }
            }
        }

        /// <summary>OnDisable per enabled component down the children that were active; their coroutines stop.</summary>
        internal static void Deactivate(GameObject root)
        {
            foreach (GameObject go in Subtree(root, true))
            {
                if (go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        Disable(mb);
                        Coroutines.StopAll(mb);
                    }
                }
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value)
                return;
            b.m_Enabled = value;
            if (!(b is MonoBehaviour mb) || b.m_Destroyed || b.m_GameObject == null || !b.m_GameObject.activeInHierarchy)
                return;
            if (value)
                Wake(mb);
            else
                Disable(mb);
        }

        internal static void SetParent(Transform t, Transform parent, bool worldPositionStays)
        {
            if (Object.IsNull(t) || t.m_Parent == parent)
                return;
            if (parent != null && t.m_GameObject.m_IsAsset != parent.m_GameObject.m_IsAsset)
            {
                Debug.LogError("SetParent: '" + t.name + "' and '" + parent.name + "' are not both in the scene (one is a prefab).");
                return;
            }
            for (Transform p = parent; p != null; p = p.m_Parent)
            {
                if (p == t)
                {
                    Debug.LogError("SetParent: '" + parent.name + "' is '" + t.name + "' or one of its children.");
                    return;
                }
            }

            GameObject go = t.m_GameObject;
            bool before = go.activeInHierarchy;
            Vector3 position = t.position;
            Quaternion rotation = t.rotation;
            Vector3 scale = t.lossyScale;

            Siblings(t)?.Remove(t);
            t.m_Parent = parent;
            Siblings(t)?.Add(t);

            if (worldPositionStays)
            {
                t.position = position;
                t.rotation = rotation;
                t.m_LocalScale = parent == null ? scale : Vector3.Divide(scale, parent.lossyScale);
            }

            bool after = go.activeInHierarchy;
            if (!before && after)
                Activate(go);
            else if (before && !after)
                Deactivate(go);
        }
        #endregion

        #region Frame phases
        internal static void StartPhase()
        {
            foreach (MonoBehaviour mb in s_Ticking.ToArray())
            {
                if (mb.m_Started || !mb.m_Live || mb.m_Destroyed)
                    continue;
                mb.m_Started = true;
                if (!Messages.Has(mb, "Update") && !Messages.Has(mb, "FixedUpdate"))
                    s_Ticking.Remove(mb);
                if (Messages.Send(mb, "Start") is IEnumerator routine)
                    Coroutines.Start(mb, routine);
            }
        }

        internal static void UpdatePhase(string message)
        {
            foreach (MonoBehaviour mb in s_Ticking.ToArray())
            {
                if (mb.m_Started && mb.m_Live && !mb.m_Destroyed)
                    Messages.Send(mb, message);
            }
        }
        #endregion

        #region Destroy
        internal static void Destroy(Object obj)
        {
            if (Object.IsNull(obj))
                return;
            if (obj is Transform t)
            {
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                return;
            }
            GameObject owner = obj as GameObject ?? (obj as Component)?.m_GameObject;
            if (owner == null)
            {
                // An object with no GameObject, such as a ScriptableObject, is marked destroyed at
                // once in this stub and gets no OnDestroy. Unity instead delays every destruction
                // until after the current Update loop, and it sends a ScriptableObject its
                // OnDestroy.
                obj.m_Destroyed = true;
                return;
            }
            if (owner.m_IsAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (!s_DestroyQueue.Contains(obj))
                s_DestroyQueue.Add(obj);
        }

        /// <summary>End of frame: the objects Destroy was called on go, with the ones their OnDestroy destroys.</summary>
        internal static void ProcessDestroys()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object obj in batch)
                {
                    if (obj is GameObject go)
                        DestroyNow(go);
                    else if (obj is Component c)
                        DestroyComponentNow(c);
                }
            }
        }

        private static void DestroyNow(GameObject root)
        {
            if (root.m_Destroyed)
                return;
            List<GameObject> all = Subtree(root, false);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                        Disable(mb);
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                        Messages.Send(mb, "OnDestroy");
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        Coroutines.StopAll(mb);
                        s_Ticking.Remove(mb);
                    }
                    c.m_Destroyed = true;
                }
                go.m_Destroyed = true;
            }
            Siblings(root.transform)?.Remove(root.transform);
            Objects.RemoveAll(o => o.m_Destroyed);
        }

        private static void DestroyComponentNow(Component c)
        {
            if (c.m_Destroyed)
                return;
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                if (mb.m_Awoken)
                    Messages.Send(mb, "OnDestroy");
                Coroutines.StopAll(mb);
                s_Ticking.Remove(mb);
            }
            c.m_GameObject?.m_Components.Remove(c);
            c.m_Destroyed = true;
        }
        #endregion

        internal static Object FindObjectOfType(Type type)
        {
            // While Quit unloads the scene nothing is found any more, as when the engine tears a scene down.
            if (s_Unloading)
                return null;
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    return go;
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                        return c;
                }
            }
            return null;
        }

        /// <summary>Application.Quit: OnApplicationQuit on the active objects, then OnDisable and OnDestroy for all.</summary>
        internal static void Quit()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                        Messages.Send(mb, "OnApplicationQuit");
                }
            }
            s_Unloading = true;
            foreach (Transform root in Roots.ToArray())
                DestroyNow(root.m_GameObject);
            s_DestroyQueue.Clear();
            Clear();
        }

        private static bool s_Unloading;

        /// <summary>Drops every object without messages (Host.Reset).</summary>
        internal static void Clear()
        {
            foreach (GameObject go in Objects)
            {
                foreach (Component c in go.m_Components)
                    c.m_Destroyed = true;
                go.m_Destroyed = true;
            }
            Objects.Clear();
            Roots.Clear();
            s_Ticking.Clear();
            s_DestroyQueue.Clear();
            s_Unloading = false;
        }
    }
}
