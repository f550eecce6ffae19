// Part of the engine stand-in: Unity's serialization rules, as Instantiate and the placeholder factory need them.
// A field is serialized when it is public or [SerializeField], not static, readonly or [NonSerialized], and of a
// serializable type: a primitive, string or enum, an engine value type (Vector2, Color, ...), a UnityEngine.Object
// reference, a [Serializable] non-generic class or struct of the project, or an array or List<T> of those.
// Instantiate clones the whole hierarchy with new instances (so initialisers run), copies the serialized fields
// (deep, references into the clone remapped) and, for an active clone, sends Awake and OnEnable inside the call.
// As for deserialized objects in Unity, serialized lists, arrays and [Serializable] classes are never null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// Cloning builds the copy tree with a map from each original GameObject, Transform and
    /// component to its copy, then Serialization copies each non-Transform component's fields
    /// through that map, caching per type the kind and the field list it decides on.
    /// </summary>
    internal static class Serialization
    {
        internal enum Kind { Skip, Value, Reference, Array, List, Class }

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Nested [Serializable] classes are copied only this many levels below a component, and
        /// deeper ones come out null, or fresh for structs; Unity's own serialization depth limit
        /// is 10 levels.
        /// </summary>
        private const int MaxDepth = 7;
        private static readonly Dictionary<Type, Kind> s_Kinds = new Dictionary<Type, Kind>();
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Kind Classify(Type t)
        {
            lock (s_Kinds)
            {
                if (s_Kinds.TryGetValue(t, out Kind kind))
                    return kind;
                s_Kinds[t] = Kind.Skip; // provisional, for self-referencing types
                kind = ClassifyNew(t);
                s_Kinds[t] = kind;
                return kind;
            }
        }

        private static Kind ClassifyNew(Type t)
        {
            // Here decimal counts as a value and is copied, though Unity does not serialize
            // decimal fields.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
                return Kind.Value;
            if (typeof(Object).IsAssignableFrom(t))
                return Kind.Reference;
            // Any struct of the engine's assembly counts as a value here, whereas Unity serializes
            // only a fixed set of its structs, such as Vector3 and Color.
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
                return Kind.Value;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsElement(t.GetElementType()) ? Kind.Array : Kind.Skip;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsElement(t.GetGenericArguments()[0]) ? Kind.List : Kind.Skip;
            if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly)
                return Kind.Class;
            return Kind.Skip;
        }

        private static bool IsElement(Type t)
        {
            Kind k = Classify(t);
            return k == Kind.Value || k == Kind.Reference || k == Kind.Class;
        }

        /// <summary>The serialized fields of a type, base class first (the engine's own bookkeeping excluded).</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out FieldInfo[] fields))
                    return fields;
                var chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                    && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                    chain.Insert(0, t);
                var list = new List<FieldInfo>();
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(Declared))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                            continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                            continue;
                        if (Classify(f.FieldType) != Kind.Skip)
                            list.Add(f);
                    }
                }
                fields = list.ToArray();
                s_Fields[type] = fields;
                return fields;
            }
        }

        internal static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Null serialized lists and arrays become empty, null [Serializable] objects new ones.</summary>
        internal static void EnsureDefaults(object target, int depth)
        {
            if (target == null || depth > MaxDepth)
                return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Kind kind = Classify(f.FieldType);
                if (kind == Kind.Class)
                {
                    object value = f.GetValue(target);
                    if (value == null && !f.FieldType.IsValueType)
                        f.SetValue(target, value = New(f.FieldType));
                    if (value != null && !f.FieldType.IsValueType)
                        EnsureDefaults(value, depth + 1);
                }
                else if ((kind == Kind.Array || kind == Kind.List) && f.GetValue(target) == null)
                {
                    f.SetValue(target, kind == Kind.Array ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : New(f.FieldType));
                }
            }
        }

        /// <summary>Copies the serialized fields of source into target (of the same type).</summary>
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
                f.SetValue(target, Copy(f.GetValue(source), f.FieldType, map, depth));
        }

        private static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            switch (Classify(type))
            {
                case Kind.Reference:
                    return value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value;
                case Kind.Array:
                {
                    Type element = type.GetElementType();
                    var source = (Array)value;
                    var copy = Array.CreateInstance(element, source == null ? 0 : source.Length);
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(Copy(source.GetValue(i), element, map, depth), i);
                    return copy;
                }
                case Kind.List:
                {
                    Type element = type.GetGenericArguments()[0];
                    var copy = (IList)New(type);
                    if (value is IList source)
                    {
                        foreach (object item in source)
                            copy.Add(Copy(item, element, map, depth));
                    }
                    return copy;
                }
                case Kind.Class:
                {
                    if (depth >= MaxDepth)
                        return type.IsValueType ? New(type) : null;
                    object copy = New(type);
                    if (copy != null && value != null)
                        CopyFields(value, copy, map, depth + 1);
                    return copy;
                }
                default:
                    return value;
            }
        }
    }

    internal static class Cloning
    {
        internal static Object Instantiate(Object original)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null)
            {
                Object asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                    Serialization.CopyFields(from, pair.Value, map, 0);
            }
            root.name = source.name + "(Clone)";
            Scene.RegisterTree(root);
            if (root.m_ActiveSelf)
                Scene.Activate(root);
            return map[original];
        }

        /// <summary>New objects and components for the hierarchy, still outside the scene, with the engine's own state.</summary>
        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform, true);
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;

            Transform from = source.transform, to = go.transform;
            map[from] = to;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            if (from is RectTransform fromRect)
                ((RectTransform)to).CopyRect(fromRect);

            for (int i = 1; i < source.m_Components.Count; i++)
            {
                Component c = source.m_Components[i];
                if (c.m_Destroyed)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b)
                    ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
            }

            foreach (Transform child in from.m_Children)
            {
                if (child.m_GameObject.m_Destroyed)
                    continue;
                GameObject childCopy = CloneTree(child.m_GameObject, map);
                childCopy.transform.m_Parent = to;
                to.m_Children.Add(childCopy.transform);
            }
            return go;
        }
    }
}
