// Stand-in for the engine's serializer (UnityEngine): serialization defaults and the deep copy behind Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    public interface ICloneRemap { void Remap(Func<Object, Object> remap); }

    internal static class Serialization
    {
        static readonly Assembly Stub = typeof(Object).Assembly;
        internal static bool IsDelegate(Type t) => typeof(Delegate).IsAssignableFrom(t) || (t.IsArray && IsDelegate(t.GetElementType())) || (IsList(t) && IsDelegate(t.GetGenericArguments()[0]));
        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        internal static bool IsSerClass(Type t) => t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t)
            && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        internal static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            // A list of lists or a list of arrays passes here and counts as serialized. Unity
            // serializes neither.
            if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
            // Every non-generic struct counts here, whether or not it has [Serializable]. Unity
            // serializes a custom struct only when it carries [Serializable].
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && !t.IsGenericType) || IsSerClass(t);
        }
        internal static bool IsSerialized(FieldInfo f) => !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        // Engine stand-in types copy every field not marked [NonSerialized]; the game's types copy what the engine serializes.
        internal static IEnumerable<FieldInfo> Fields(Type type, bool forCopy)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || IsDelegate(f.FieldType)) continue;
                    if (forCopy && t.Assembly == Stub) yield return f;
                    else if (IsSerialized(f) && Serializable(f.FieldType)) yield return f;
                }
        }

        internal static void ApplyDefaults(object o, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(o.GetType(), false))
            {
                if (f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsSerClass(t)) { object n = New(t); ApplyDefaults(n, depth + 1); f.SetValue(o, n); }
            }
        }
        internal static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType(), true)) f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
            if (dst is ICloneRemap r) r.Remap(o => o != null && map.TryGetValue(o, out Object c) ? c : o);
        }
        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                return n;
            }
            if (IsList(t)) { IList n = (IList)Activator.CreateInstance(t); foreach (object e in (IList)v) n.Add(CloneValue(e, map, depth)); return n; }
            if (IsSerClass(t)) { if (depth > 10) return null; object n = New(t); CopyFields(v, n, map, depth + 1); return n; }
            return v;
        }
    }

    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Vector3? position)
        {
            if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Serialization.CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            GameObject root = Structure(src, map);
            foreach (KeyValuePair<Object, Object> p in map.ToArray()) if (p.Key is Component) Serialization.CopyFields(p.Key, p.Value, map, 0);
            root.name = src.name + "(Clone)";
            Transform rt = root.transform;
            if (parent != null) { rt._parent = parent; parent.children.Add(rt); }
            else { Engine.Roots.Add(rt); if (position == null) rt.localPosition = src.transform.position; }
            if (position != null) rt.position = position.Value;
            foreach (GameObject g in rt.Walk()) foreach (Component c in g.components) if (c is MonoBehaviour mb) Engine.Register(mb);
            if (root.activeInHierarchy) Engine.ActivationChanged(root, true);
            return map[original];
        }
        static GameObject Structure(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, src.transform.GetType()) { tag = src.tag, layer = src.layer };
            g._active = src._active;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n._go = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                Transform ct = Structure(child.gameObject, map).transform;
                ct._parent = g.transform;
                g.transform.children.Add(ct);
            }
            return g;
        }
    }
}
