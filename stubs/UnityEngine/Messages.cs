// Stand-in for the Unity engine: SendMessage / BroadcastMessage and the lifecycle calls, by reflection
// (public or not, virtual or not; no argument or one).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // Methods of this name declared by the type or its bases up to (not including) MonoBehaviour.
        static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Cache.TryGetValue(type, out byName)) s_Cache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        list.Add(m);
            found = list.ToArray();
            byName[name] = found;
            return found;
        }

        // With a value: a one-argument method that takes it, else one with no argument.
        // Without: a method with no argument, else a one-argument method (given its default).
        internal static MethodInfo Find(Type type, string name, object value, bool hasValue)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; }
                else if (one == null && (!hasValue || (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))))
                    one = m;
            }
            return hasValue ? (one ?? none) : (none ?? one);
        }

        internal static bool HasMethod(Type type, string name) { return Methods(type, name).Length > 0; }

        // Calls the method; an IEnumerator answer is started as a coroutine, as Unity does.
        internal static object Invoke(MonoBehaviour target, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args;
            if (ps.Length == 0) args = null;
            else if (value == null && ps[0].ParameterType.IsValueType) args = new object[] { Activator.CreateInstance(ps[0].ParameterType) };
            else args = new object[] { value };
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) target.StartCoroutine(routine);
            return result;
        }

        /// <summary>Calls a lifecycle method (no argument) if the behaviour has one.</summary>
        internal static bool Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, null, false);
            if (m == null || m.GetParameters().Length != 0) return false;
            Invoke(target, m, null);
            return true;
        }

        internal static bool Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, value, true) ?? Find(target.GetType(), name, null, false);
            if (m == null) return false;
            Invoke(target, m, value);
            return true;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, value, value != null) ?? Find(target.GetType(), name, null, false);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { value == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : value };
            try
            {
                return (IEnumerator)m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        static int Deliver(GameObject go, string name, object value, bool hasValue)
        {
            int received = 0;
            if (!go.activeInHierarchy) return 0;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                MethodInfo m = Find(mb.GetType(), name, value, hasValue);
                if (m == null) continue;
                received++;
                Invoke(mb, m, value);
            }
            return received;
        }

        static void Check(int received, string name, SendMessageOptions options)
        {
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            Check(Deliver(go, name, value, hasValue), name, options);
        }

        internal static void SendUpwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            int received = 0;
            for (Transform t = go.transform; (object)t != null; t = t.m_Parent) received += Deliver(t.gameObject, name, value, hasValue);
            Check(received, name, options);
        }

        internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            int received = 0;
            foreach (Transform t in go.transform.AllInTree()) received += Deliver(t.gameObject, name, value, hasValue);
            Check(received, name, options);
        }
    }
}
