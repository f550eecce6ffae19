// Part of the engine stand-in: Unity's messages. A message is the first parameterless method of that name found
// from the runtime type upward, at any access level (so a private Awake hides the base class's one). Exceptions
// are caught and logged as LogType.Exception, and the caller goes on.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue((type, name), out MethodInfo found))
                    return found;
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                    if (found != null)
                        break;
                }
                s_Cache[(type, name)] = found;
                return found;
            }
        }

        internal static bool Has(MonoBehaviour target, string name) { return Find(target.GetType(), name) != null; }

        /// <summary>Calls the message if the behaviour has it; returns what it returned (an IEnumerator Start).</summary>
        internal static object Send(MonoBehaviour target, string name)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }
    }
}
