// Unity's serializer rules for the engine stand-in: serialized fields, the defaults left in them, and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        const int MaxDepth = 10;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
            if (IsList(t)) return IsElementType(t.GetGenericArguments()[0]);
            return IsPlainSerializable(t);
        }

        static bool IsElementType(Type t) => !t.IsArray && !IsList(t) && IsSerializableType(t);

        // A [Serializable] class or struct of the game or the engine (not a system or delegate type).
        static bool IsPlainSerializable(Type t) =>
            (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly
            && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.IsPrimitive && !t.IsEnum;

        static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
            && IsSerializableType(f.FieldType);

        static IEnumerable<FieldInfo> Fields(Type type, bool all)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == engineAssembly;
                if (engineType && !all) continue;
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (engineType ? !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized : IsSerialized(f)) yield return f;
            }
        }

        internal static bool IsCollection(Type t) => t.IsArray || IsList(t);
        internal static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];

        // Unity's serialized fields of any type, base class first (JsonUtility's order).
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                list.InsertRange(0, Array.FindAll(t.GetFields(Declared), IsSerialized));
            return list;
        }

        internal static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // Null strings become "", null arrays and lists empty ones, null [Serializable] classes instances.
        internal static void FillDefaults(object obj) { Fill(obj, 0); }

        static void Fill(object obj, int depth)
        {
            foreach (FieldInfo f in Fields(obj.GetType(), false))
            {
                Type ft = f.FieldType;
                object value = f.GetValue(obj);
                if (value == null)
                {
                    if (ft == typeof(string)) value = "";
                    else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (IsList(ft)) value = Activator.CreateInstance(ft);
                    else if (IsPlainSerializable(ft) && depth < MaxDepth) { value = New(ft); Fill(value, depth + 1); }
                    else continue;
                    f.SetValue(obj, value);
                }
                else if (IsPlainSerializable(ft) && depth < MaxDepth)
                {
                    Fill(value, depth + 1);
                    if (ft.IsValueType) f.SetValue(obj, value);
                }
            }
        }

        // Instantiate: serialized fields (every field of an engine component) copied deep; references to
        // objects in the cloned tree point at their clones.
        internal static void Copy(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType(), true))
                f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
            FillDefaults(dst);
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array a:
                    Array arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                    return arr;
            }
            Type t = value.GetType();
            if (IsList(t))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(CloneValue(item, map, depth + 1));
                return list;
            }
            if (t.IsValueType || !IsPlainSerializable(t) || depth >= MaxDepth) return value;
            object copy = New(t);
            foreach (FieldInfo f in Fields(t, true))
                f.SetValue(copy, CloneValue(f.GetValue(value), map, depth + 1));
            return copy;
        }
    }
}
