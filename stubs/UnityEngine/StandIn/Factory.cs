// Part of the engine stand-in: the placeholder factory behind Resources.Load<T>(path), standing in for the
// project's missing prefabs and assets. Only the last path segment counts.
// - An asset type (a UnityEngine.Object that is not a Component or GameObject: Sprite, AudioClip, ...) gives a
//   blank instance named after the segment.
// - Otherwise a prefab is built: a GameObject (with a RectTransform) named after the segment, outside the scene.
//   If the view Resources/<segment>.json exists (folder: StandIn.Settings.ResourcesDir) it says what the prefab
//   carries:
//       {"component": "<class>" or ["<class>", ...], "fields": {"<field or property>": <value>, ...}}
//   A value is a number, string, bool or null; an array fills an array or List field element by element; an
//   object fills a field of a UnityEngine.Object type with a child GameObject of the same form (its name is the
//   field's, "<field>_<index>" in an array, or its own "name"; "active": false deactivates it; the component
//   defaults to the field's type) and any other class or struct field member by member (an array also fills a
//   Vector2/Vector3/Color). A string in a UnityEngine.Object field is the child of that name the view made already
//   (a reference), else a blank child or asset of that name; "<child>/<name>" makes the blank child <name> under
//   that child if the view made it already (a field's object inside another field's).
//   A UnityEngine.Object field set to null stays empty (the prefab has none).
//   Without a view the prefab carries the script whose class name is the segment, or else T itself.
// - Then every serialized UnityEngine.Object field of the prefab's scripts that is still null is filled: a
//   component type with a blank child GameObject named after the field carrying it (GameObject: the blank child;
//   Transform/RectTransform: the child's RectTransform), an asset type with a blank instance; the children's scripts
//   are filled in turn, down to a depth of 6. Arrays and lists of objects stay empty unless a view fills them.
// Prefabs are cached per segment and type until Host.Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Factory
    {
        private const int MaxDepth = 6;
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();
        private static readonly Dictionary<string, JsonElement?> s_Views = new Dictionary<string, JsonElement?>();
        private static readonly HashSet<(object, FieldInfo)> s_Empty = new HashSet<(object, FieldInfo)>();
        private static Dictionary<string, Type> s_Classes;
        private static int s_AssemblyCount;

        internal static void Clear()
        {
            foreach (Object o in s_Cache.Values)
            {
                if (o is Component c)
                    Drop(c.m_GameObject);
                else if (o is GameObject go)
                    Drop(go);
                else if (o != null)
                    o.m_Destroyed = true;
            }
            s_Cache.Clear();
            s_Views.Clear();
            s_Empty.Clear();
        }

        private static void Drop(GameObject go)
        {
            if (go == null)
                return;
            foreach (GameObject g in Scene.Subtree(go, false))
            {
                foreach (Component c in g.m_Components)
                    c.m_Destroyed = true;
                g.m_Destroyed = true;
            }
        }

        internal static Object Load(string path, Type type)
        {
            if (path == null)
                return null;
            string name = path.Replace('\\', '/');
            name = name.Substring(name.LastIndexOf('/') + 1);
            if (name.Length == 0)
                return null;
            if (s_Cache.TryGetValue((name, type), out Object cached) && !Object.IsNull(cached))
                return cached;

            Object result;
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                result = Asset(type, name);
            else
            {
                var go = new GameObject(name, true, true);
                JsonElement? view = View(name);
                if (view != null)
                    ApplyView(go, view.Value, type, 0);
                else
                {
                    Type script = FindClass(name);
                    if (script != null && (type == typeof(GameObject) || type.IsAssignableFrom(script)))
                        Scene.AddComponent(go, script);
                    else if (type != typeof(GameObject) && !type.IsAbstract)
                        Scene.AddComponent(go, type);
                }
                Fill(go, 0);
                result = Pick(go, type);
                if (result == null)
                    Log.Note("Resources.Load(\"" + path + "\"): the placeholder '" + name + "' has no " + type.Name + ".");
            }
            s_Cache[(name, type)] = result;
            return result;
        }

        private static Object Pick(GameObject go, Type type)
        {
            if (type == typeof(GameObject))
                return go;
            return go.GetComponent(type);
        }

        private static Object Asset(Type type, string name)
        {
            if (type.IsAbstract)
                return null;
            var asset = Serialization.New(type) as Object;
            if (asset == null)
            {
                try
                {
                    asset = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            asset.name = name;
            return asset;
        }

        #region Fill
        /// <summary>Fills the null serialized object fields of the scripts on go (not of the engine's own components).</summary>
        private static void Fill(GameObject go, int depth)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.GetType().Assembly == typeof(Object).Assembly)
                    continue;
                foreach (FieldInfo f in Serialization.Fields(c.GetType()))
                {
                    if (f.DeclaringType.Assembly == typeof(Object).Assembly || !typeof(Object).IsAssignableFrom(f.FieldType))
                        continue;
                    if (!Object.IsNull(f.GetValue(c) as Object) || s_Empty.Contains((c, f)))
                        continue;
                    Object blank = Blank(f.FieldType, f.Name, go, depth + 1);
                    if (blank != null)
                        f.SetValue(c, blank);
                }
            }
        }

        /// <summary>A blank child carrying the type, or a blank asset; null past the depth limit or for an abstract type.</summary>
        private static Object Blank(Type type, string name, GameObject parent, int depth)
        {
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                return Asset(type, name);
            if (depth > MaxDepth || type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
                return null;
            GameObject child = Child(parent, name);
            if (type == typeof(GameObject))
                return child;
            if (typeof(Transform).IsAssignableFrom(type))
                return child.transform;
            Component c = Scene.AddComponent(child, type);
            Fill(child, depth);
            return c;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name, true, true);
            child.transform.m_Parent = parent.transform;
            parent.transform.m_Children.Add(child.transform);
            return child;
        }
        #endregion

        #region Views
        private static JsonElement? View(string name)
        {
            if (s_Views.TryGetValue(name, out JsonElement? view))
                return view;
            view = null;
            string dir = Settings.ResourcesDir;
            string file = dir == null ? null : Path.Combine(dir, name + ".json");
            if (file != null && File.Exists(file))
            {
                try
                {
                    var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
                        view = doc.RootElement.Clone();
                }
                catch (Exception e)
                {
                    Log.Note("view " + file + ": " + e.Message);
                }
            }
            s_Views[name] = view;
            return view;
        }

        /// <summary>Adds the view's components to go (or the requested type) and sets its fields.</summary>
        private static void ApplyView(GameObject go, JsonElement view, Type requested, int depth)
        {
            if (view.ValueKind != JsonValueKind.Object)
                return;
            if (view.TryGetProperty("component", out JsonElement component))
            {
                IEnumerable<JsonElement> names = component.ValueKind == JsonValueKind.Array ? component.EnumerateArray() : new[] { component };
                foreach (JsonElement n in names)
                {
                    Type t = FindClass(n.GetString());
                    if (t == null)
                        Log.Note("view '" + go.name + "': no component class " + n.GetString() + ".");
                    else if (go.GetComponent(t) == null)
                        Scene.AddComponent(go, t);
                }
            }
            if (requested != null && requested != typeof(GameObject) && !requested.IsAbstract && go.GetComponent(requested) == null)
                Scene.AddComponent(go, requested);
            if (view.TryGetProperty("active", out JsonElement active) && active.ValueKind == JsonValueKind.False)
                go.m_ActiveSelf = false;
            if (view.TryGetProperty("fields", out JsonElement fields) && fields.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty field in fields.EnumerateObject())
                {
                    if (!SetMember(go.m_Components.ToArray(), field.Name, field.Value, go, depth))
                        Log.Note("view '" + go.name + "': no field or property " + field.Name + ".");
                }
            }
        }

        /// <summary>Sets the first field (any access) or settable property of that name found on the targets.</summary>
        private static bool SetMember(object[] targets, string name, JsonElement value, GameObject owner, int depth)
        {
            foreach (object target in targets)
            {
                for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                {
                    FieldInfo f = t.GetField(name, AnyInstance | BindingFlags.DeclaredOnly);
                    if (f != null && !f.IsInitOnly)
                    {
                        f.SetValue(target, Convert(value, f.FieldType, owner, name, depth));
                        if (value.ValueKind == JsonValueKind.Null)
                            s_Empty.Add((target, f));
                        return true;
                    }
                    PropertyInfo p = t.GetProperty(name, AnyInstance | BindingFlags.DeclaredOnly);
                    if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                    {
                        p.SetValue(target, Convert(value, p.PropertyType, owner, name, depth));
                        return true;
                    }
                }
            }
            return false;
        }

        private static object Convert(JsonElement value, Type type, GameObject owner, string name, int depth)
        {
            if (value.ValueKind == JsonValueKind.Null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type))
                return ObjectValue(value, type, owner, name, depth);
            if (type.IsArray && value.ValueKind == JsonValueKind.Array)
            {
                Type element = type.GetElementType();
                var array = Array.CreateInstance(element, value.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in value.EnumerateArray())
                {
                    array.SetValue(Convert(item, element, owner, name + "_" + i, depth), i);
                    i++;
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && value.ValueKind == JsonValueKind.Array)
            {
                Type element = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                int i = 0;
                foreach (JsonElement item in value.EnumerateArray())
                    list.Add(Convert(item, element, owner, name + "_" + i++, depth));
                return list;
            }
            if (type.IsEnum)
                return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString(), true) : Enum.ToObject(type, value.GetInt64());
            if (type == typeof(string))
                return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
            if (type == typeof(bool))
                return value.ValueKind == JsonValueKind.String ? bool.Parse(value.GetString()) : value.GetBoolean();
            if (type.IsPrimitive || type == typeof(decimal))
            {
                string text = value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
                return System.Convert.ChangeType(decimal.Parse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture), type, System.Globalization.CultureInfo.InvariantCulture);
            }

            // Any other class or struct: member by member (or, for a struct, an array of its fields in order).
            object instance = Serialization.New(type) ?? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            if (value.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty member in value.EnumerateObject())
                {
                    if (!SetMember(new[] { instance }, member.Name, member.Value, owner, depth))
                        Log.Note("view '" + owner.name + "': no field or property " + member.Name + " on " + type.Name + ".");
                }
            }
            else if (value.ValueKind == JsonValueKind.Array && type.IsValueType)
            {
                FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
                int i = 0;
                foreach (JsonElement item in value.EnumerateArray())
                {
                    if (i < fields.Length)
                        fields[i].SetValue(instance, Convert(item, fields[i].FieldType, owner, name, depth));
                    i++;
                }
            }
            return instance;
        }

        /// <summary>A child GameObject (or a blank asset) for a field of a UnityEngine.Object type.</summary>
        private static Object ObjectValue(JsonElement value, Type type, GameObject owner, string name, int depth)
        {
            bool asset = type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type);
            if (value.ValueKind == JsonValueKind.String)
            {
                if (asset)
                    return Asset(type, value.GetString());
                // The name of a child the view made already: a reference to it (several fields, one object).
                string path = value.GetString();
                Transform named = owner.transform.Find(path);
                if (named != null)
                    return Pick(named.gameObject, type) ?? Scene.AddComponent(named.gameObject, type);
                // Else a blank child, under the child that the path's head names if the view made it.
                int slash = path.LastIndexOf('/');
                Transform under = slash < 0 ? null : owner.transform.Find(path.Substring(0, slash));
                return under == null ? Blank(type, path, owner, depth + 1) : Blank(type, path.Substring(slash + 1), under.gameObject, depth + 1);
            }
            if (value.ValueKind != JsonValueKind.Object)
                return null;
            if (value.TryGetProperty("name", out JsonElement ownName) && ownName.ValueKind == JsonValueKind.String)
                name = ownName.GetString();
            if (asset)
            {
                Object blank = Asset(type, name);
                if (blank != null && value.TryGetProperty("fields", out JsonElement fields) && fields.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty field in fields.EnumerateObject())
                        SetMember(new object[] { blank }, field.Name, field.Value, owner, depth);
                }
                return blank;
            }

            GameObject child = Child(owner, name);
            Type requested = typeof(Transform).IsAssignableFrom(type) ? null : type;
            ApplyView(child, value, requested, depth + 1);
            Fill(child, depth + 1);
            return Pick(child, type);
        }
        #endregion

        #region Classes
        /// <summary>A concrete component class by simple or full name, from every loaded assembly.</summary>
        internal static Type FindClass(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (s_Classes == null || assemblies.Length != s_AssemblyCount)
            {
                s_AssemblyCount = assemblies.Length;
                s_Classes = new Dictionary<string, Type>();
                foreach (Assembly a in assemblies)
                {
                    if (a.IsDynamic || (a != typeof(Object).Assembly && Array.TrueForAll(a.GetReferencedAssemblies(), r => r.Name != "UnityEngine")))
                        continue;
                    Type[] types;
                    try
                    {
                        types = a.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type t in types)
                    {
                        if (t == null || t.IsAbstract || t.ContainsGenericParameters || !typeof(Component).IsAssignableFrom(t))
                            continue;
                        s_Classes.TryAdd(t.Name, t);
                        if (t.FullName != null)
                            s_Classes.TryAdd(t.FullName, t);
                    }
                }
            }
            return s_Classes.TryGetValue(name, out Type found) ? found : null;
        }
        #endregion
    }
}
