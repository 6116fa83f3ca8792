// Stand-in for the Unity engine: messages found by name, public or private, as the engine finds them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public sealed class MessageTable
    {
        static readonly Dictionary<Type, MessageTable> tables = new Dictionary<Type, MessageTable>();
        readonly Type type;
        readonly Dictionary<string, MethodInfo[]> byName = new Dictionary<string, MethodInfo[]>();

        public readonly MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;

        MessageTable(Type type)
        {
            this.type = type;
            Awake = Find("Awake", 0);
            OnEnable = Find("OnEnable", 0);
            Start = Find("Start", 0);
            Update = Find("Update", 0);
            LateUpdate = Find("LateUpdate", 0);
            FixedUpdate = Find("FixedUpdate", 0);
            OnDisable = Find("OnDisable", 0);
            OnDestroy = Find("OnDestroy", 0);
        }

        public static MessageTable For(Type type)
        {
            if (!tables.TryGetValue(type, out MessageTable table)) tables[type] = table = new MessageTable(type);
            return table;
        }

        MethodInfo Find(string name, int parameterCount)
        {
            foreach (MethodInfo m in Named(name)) if (m.GetParameters().Length == parameterCount) return m;
            return null;
        }

        public MethodInfo[] Named(string name)
        {
            if (byName.TryGetValue(name, out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1) list.Add(m);
                }
            }
            return byName[name] = list.ToArray();
        }
    }

    public static class Messages
    {
        /// <summary>Calls the method by name on the component when it has one taking no argument or one that fits.</summary>
        public static object Send(Component c, string methodName, object value)
        {
            if (c == null || c.isDestroyed) return null;
            MessageTable table = c.messages ?? MessageTable.For(c.GetType());
            MethodInfo best = null;
            foreach (MethodInfo m in table.Named(methodName))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { best = m; break; }
                if (ps.Length == 0 && best == null) best = m;
            }
            // When no method fits, the message is dropped silently and null is returned, while
            // Unity's SendMessage by default logs an error that the message has no receiver.
            if (best == null) return null;
            return Engine.Call(c, best, value);
        }

        /// <summary>Sends the message to every live component of every object, as the engine broadcasts OnApplicationPause.</summary>
        public static void Broadcast(string methodName, object value)
        {
            Engine.ForEachLive(c =>
            {
                if (c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) Send(c, methodName, value);
            });
        }
    }
}
