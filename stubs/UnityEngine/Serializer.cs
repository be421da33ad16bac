// Stand-in for the Unity engine: the serializer's part in AddComponent and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        /// <summary>
        /// The fields Unity keeps for a type: for a script, its public and [SerializeField] ones;
        /// for the engine's own components, all of their state.
        /// </summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                 && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (t.Assembly == engine ? !f.IsNotSerialized : IsSerialized(f)) yield return f;
                }
            }
        }

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string);

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        /// <summary>
        /// Gives null strings, arrays, lists and [Serializable] class fields of a new script their
        /// empty value, as Unity's serializer does.
        /// </summary>
        internal static void Fill(object target, int depth = 0)
        {
            // Nested [Serializable] objects are filled only eight levels deep here, fewer than the
            // ten levels Unity's serializer goes to.
            if (depth > 7 || target.GetType().Assembly == engine) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value == null)
                {
                    if (t == typeof(string)) value = "";
                    else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (IsList(t) || IsSerializableClass(t)) value = Activator.CreateInstance(t, true);
                    else continue;
                    f.SetValue(target, value);
                }
                if (IsSerializableClass(t)) Fill(value, depth + 1);
            }
        }

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                if (f.IsInitOnly) continue;
                object value = Copy(f.GetValue(from), map, 0, out bool keep);
                if (keep) f.SetValue(to, value);
            }
        }

        /// <summary>
        /// A copy of a field's value: references into the copied hierarchy point at the copy,
        /// other engine objects stay shared, arrays, lists and [Serializable] classes are copied.
        /// </summary>
        static object Copy(object value, Dictionary<Object, Object> map, int depth, out bool keep)
        {
            keep = true;
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Copy(array.GetValue(i), map, depth + 1, out _), i);
                    return newArray;
            }
            Type t = value.GetType();
            if (t.IsValueType) return value;
            if (IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(Copy(item, map, depth + 1, out _));
                return list;
            }
            if (IsSerializableClass(t) && depth < 8)
            {
                object made = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!IsSerialized(f) && t.Assembly != engine) continue;
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    object inner = Copy(f.GetValue(value), map, depth + 1, out bool keepInner);
                    if (keepInner) f.SetValue(made, inner);
                }
                return made;
            }
            keep = false;
            return null;
        }
    }
}
