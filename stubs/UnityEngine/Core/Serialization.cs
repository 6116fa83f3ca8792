// Stand-in for the Unity engine's serializer: which fields are serialized, the empty values it gives
// them, and the copy that Instantiate makes of an object with its children and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.StandIn
{
    public static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldsByType = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject) };

        public static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldsByType.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && Array.IndexOf(coreTypes, t) < 0; t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Fields declared in the stub's own assembly are taken even when private and
                    // unmarked, while Unity serializes only public fields and fields marked
                    // SerializeField.
                    if (standIn || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            }
            return fieldsByType[type] = list.ToArray();
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        /// <summary>Gives each null serialized list, array, string, UnityEvent or [Serializable] class an empty value.</summary>
        public static void FillEmptyFields(object target)
        {
            FillEmptyFields(target, 0);
        }

        static void FillEmptyFields(object target, int depth)
        {
            // Nesting stops after eight levels here, below the ten levels that Unity's serializer
            // allows.
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                object value = null;
                if (t == typeof(string)) value = "";
                else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                else if (typeof(UnityEventBase).IsAssignableFrom(t) && !t.IsAbstract) value = Activator.CreateInstance(t);
                else if (IsSerializableClass(t))
                {
                    value = Activator.CreateInstance(t);
                    FillEmptyFields(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        /// <summary>A copy of a serialized value, with references into the copied hierarchy pointing at the copies.</summary>
        internal static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
            if (depth > 7) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (value is UnityEventBase e) return e.CopyWith(map);
            if (IsSerializableClass(t))
            {
                object copy = Activator.CreateInstance(t);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            // A value of a type Unity does not serialize, such as a Dictionary in a public field,
            // is shared by reference with the clone here, while a Unity clone keeps the fresh
            // value its own field initializer gave it.
            return value;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }
    }

    internal static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                Serialization.CopyFields(so, copy, new Dictionary<Object, Object>(), 0);
                copy.name = so.name + "(Clone)";
                Engine.ScriptableObjectCreated(copy);
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pending = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyHierarchy(source, map, pending);
            root.name = source.name + "(Clone)";
            foreach (var pair in pending) Serialization.CopyFields(pair.Key, pair.Value, map, 0);
            Transform rt = root.transformMine;
            if (parent != null)
            {
                rt.parentMine = parent;
                parent.children.Add(rt);
                if (worldSpace && position == null)
                {
                    rt.position = source.transformMine.position;
                    rt.rotation = source.transformMine.rotation;
                }
            }
            if (position != null) rt.position = position.Value;
            if (rotation != null) rt.rotation = rotation.Value;
            if (root.activeInHierarchy) Engine.HierarchyActiveChanged(root, true);
            return original is GameObject ? (Object)root : map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pending)
        {
            var go = new GameObject(source.name);
            go.activeSelfMine = source.activeSelfMine;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            Transform st = source.transformMine;
            if (st.GetType() != typeof(Transform)) Engine.AddComponentInternal(go, st.GetType(), false);
            Transform t = go.transformMine;
            t.localPositionMine = st.localPositionMine;
            t.localRotationMine = st.localRotationMine;
            t.localScaleMine = st.localScaleMine;
            map[st] = t;
            if (st.GetType() != typeof(Transform)) pending.Add(new KeyValuePair<Component, Component>(st, t));
            foreach (Component c in source.components)
            {
                if (c is Transform || c.isDestroyed) continue;
                Component copy = go.GetComponent(c.GetType()) is Component existing && existing.GetType() == c.GetType() && !map.ContainsValue(existing)
                    ? existing : Engine.AddComponentInternal(go, c.GetType(), false);
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledSilently(b.enabled);
                map[c] = copy;
                pending.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map, pending);
                childCopy.transformMine.parentMine = t;
                t.children.Add(childCopy.transformMine);
            }
            return go;
        }
    }
}
