// Stand-in for UnityEngine's Object.Instantiate cloning (the engine is not here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        public static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                Object o;
                try { o = (Object)Activator.CreateInstance(original.GetType(), true); } catch (MissingMethodException) { o = original.CloneRaw(); }
                map[original] = o;
                CopyFields(original, o, map);
                o.name = original.name + "(Clone)";
                return o;
            }
            var root = CopyTree(src, map);
            foreach (var c in src.GetComponentsInChildren<Component>(true))
                if (!(c is Transform) && map.TryGetValue(c, out var n)) CopyFields(c, n, map);
            root.name = src.name + "(Clone)";
            var t = root.transform;
            t.SetParent(parent, false);
            if (pos != null) { t.position = pos.Value; t.rotation = rot.Value; }
            else if (worldStays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            if (root.activeInHierarchy) EngineLoop.ActivateTree(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag };
            g.selfActive = src.selfActive;
            g.transform.CopyFrom(src.transform);
            map[src] = g; map[src.transform] = g.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                g.AttachComponent(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.children)
            {
                var cg = CopyTree(ch.go, map);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        // Copies what the engine would serialize: for game types public or [SerializeField] fields of serializable types;
        // for the stand-ins' own types every field (their state lives in properties).
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool own = t.Assembly == engine;
                foreach (var f in t.GetFields(All))
                {
                    if (!own && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))) continue;
                    if (!own && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!own && !Serializable(f.FieldType)) continue;
                    object v = f.GetValue(from), n = Copy(v, map);
                    if (!f.IsInitOnly || !ReferenceEquals(v, n)) f.SetValue(to, n);
                }
            }
        }

        // As the engine's deserializer does for a new component: serialized strings, arrays, lists and
        // serializable classes (UnityEvents among them) of game types are never null.
        internal static void FillSerialized(object o, int depth = 0)
        {
            if (depth > 7) return;
            for (var t = o.GetType(); t != null && t.Assembly != engine && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    var ft = f.FieldType;
                    if (f.GetValue(o) != null || !Serializable(ft) || ft.IsValueType || typeof(Object).IsAssignableFrom(ft)) continue;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (!ft.IsAbstract && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        var v = Activator.CreateInstance(ft, true);
                        f.SetValue(o, v);
                        if (ft.Assembly != engine && !ft.IsGenericType) FillSerialized(v, depth + 1);
                    }
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType || Custom(t);
        }
        static bool Custom(Type t) => (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == engine) && !t.IsInterface
            && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v is Delegate d && d.Target != null && map.TryGetValue(d.Target, out var target))
                return Delegate.CreateDelegate(d.GetType(), target, d.Method, false) ?? d;
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var m)) return m;
            if (v is Object) return v;
            var t = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in (IList)v) nl.Add(Copy(e, map));
                return nl;
            }
            if (!Custom(t)) return v;
            object n;
            try { n = Activator.CreateInstance(t, true); } catch { return v; }
            // Mapping the source before copying gives one copy per source object, so two fields
            // that share an instance still share its copy, and the copy keeps the runtime type,
            // while Unity's serializer copies plain serializable classes by value at each field's
            // declared type.
            map[v] = n;
            CopyFields(v, n, map);
            return n;
        }
    }
}
