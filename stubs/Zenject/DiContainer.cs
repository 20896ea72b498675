// Stand-in for Zenject's DiContainer and binding API: a small reflection-based DI container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class ZenjectException : Exception { public ZenjectException(string message) : base(message) { } }

    public class DiContainer
    {
        readonly Dictionary<Type, List<Binding>> _bindings = new Dictionary<Type, List<Binding>>();
        readonly List<Binding> _all = new List<Binding>();
        readonly Dictionary<Type, object> _singles = new Dictionary<Type, object>();
        readonly HashSet<object> _injected = new HashSet<object>(ReferenceEqualityComparer.Instance);
        readonly HashSet<Type> _building = new HashSet<Type>();
        internal readonly HashSet<Type> DeclaredSignals = new HashSet<Type>();

        public Binding Bind<T>() => Bind(typeof(T));
        public Binding Bind(params Type[] contracts)
        {
            var b = new Binding(contracts);
            _all.Add(b);
            foreach (var t in contracts)
            {
                if (!_bindings.TryGetValue(t, out var list)) _bindings[t] = list = new List<Binding>();
                list.Add(b);
            }
            return b;
        }
        public Binding BindInterfacesAndSelfTo<T>() => BindInterfacesAndSelfTo(typeof(T));
        public Binding BindInterfacesAndSelfTo(Type t) => Bind(t.GetInterfaces().Prepend(t).ToArray()).To(t);

        public void DeclareSignal<T>() => DeclaredSignals.Add(typeof(T));

        public T Resolve<T>() => (T)Resolve(typeof(T));
        public object Resolve(Type t) => TryResolve(t, out var o) ? o : throw new ZenjectException($"Unable to resolve '{t.FullName}': no binding for it in the container.");
        public T TryResolve<T>() where T : class => TryResolve(typeof(T)) as T;
        public object TryResolve(Type t) => TryResolve(t, out var o) ? o : null;
        public bool TryResolve(Type t, out object o)
        {
            // With several bindings for one contract the last one bound wins here, whereas Zenject
            // throws when a single resolve finds more than one match.
            if (_bindings.TryGetValue(t, out var list) && list.Count > 0) { o = list[list.Count - 1].Get(this); return true; }
            if (t == typeof(DiContainer)) { o = this; return true; }
            o = null;
            return false;
        }

        // End of install: inject the FromInstance objects not yet injected.
        public void ResolveRoots()
        {
            foreach (var b in _all.ToList())
                if (b.HasInstance && b.Instance != null) Inject(b.Instance);
        }

        // Singles are stored before injection so field/method cycles between them resolve.
        internal object GetSingle(Type concrete)
        {
            if (_singles.TryGetValue(concrete, out var o)) return o;
            _singles[concrete] = o = Construct(concrete, null);
            Inject(o);
            return o;
        }

        public object Instantiate(Type t, params object[] extraArgs)
        {
            var o = Construct(t, extraArgs);
            Inject(o, extraArgs);
            return o;
        }

        object Construct(Type t, object[] extraArgs)
        {
            // A component type gets a new GameObject named after the type here, whereas Zenject
            // refuses to create components through Instantiate and points to InstantiateComponent
            // or a prefab instead.
            if (typeof(Component).IsAssignableFrom(t)) return new GameObject(t.Name).AddComponent(t);
            if (t.IsAbstract) throw new ZenjectException($"Cannot instantiate abstract type '{t.FullName}'.");
            if (!_building.Add(t)) throw new ZenjectException($"Circular constructor dependency while creating '{t.FullName}'.");
            try
            {
                var ctor = t.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
                return ctor == null ? Activator.CreateInstance(t)
                    : ctor.Invoke(ctor.GetParameters().Select(p => ResolveParam(p, extraArgs)).ToArray());
            }
            finally { _building.Remove(t); }
        }

        // Like Zenject: the clone is made from a deactivated prefab so it is injected before Awake/OnEnable.
        public GameObject InstantiatePrefab(Object prefab, Transform parent = null)
        {
            var go = prefab as GameObject ?? (prefab as Component)?.gameObject ?? throw new ZenjectException("InstantiatePrefab needs a GameObject or Component.");
            bool active = go.activeSelf;
            if (active) go.SetActive(false);
            GameObject clone;
            try { clone = parent != null ? Object.Instantiate(go, parent) : Object.Instantiate(go); }
            finally { if (active) go.SetActive(true); }
            InjectGameObject(clone);
            if (active) clone.SetActive(true);
            return clone;
        }

        public void InjectGameObject(GameObject go)
        {
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Inject(mb);
        }

        // Fills [Inject] fields and properties, then calls [Inject] methods, base classes first. Each object once.
        public void Inject(object obj, params object[] extraArgs)
        {
            if (obj == null || !_injected.Add(obj)) return;
            var types = new List<Type>();
            for (var t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType) types.Insert(0, t);
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var t in types)
            {
                foreach (var f in t.GetFields(F))
                    if (f.GetCustomAttribute<InjectAttribute>() is InjectAttribute a)
                        f.SetValue(obj, ResolveMember(f.FieldType, a.Optional, extraArgs, $"{t.Name}.{f.Name}"));
                foreach (var p in t.GetProperties(F))
                {
                    if (!(p.GetCustomAttribute<InjectAttribute>() is InjectAttribute a)) continue;
                    var v = ResolveMember(p.PropertyType, a.Optional, extraArgs, $"{t.Name}.{p.Name}");
                    if (p.SetMethod != null) p.SetValue(obj, v);
                    else t.GetField($"<{p.Name}>k__BackingField", F)?.SetValue(obj, v);
                }
            }
            foreach (var t in types)
                foreach (var m in t.GetMethods(F))
                    if (m.GetCustomAttribute<InjectAttribute>() != null)
                        m.Invoke(obj, m.GetParameters().Select(p => ResolveParam(p, extraArgs)).ToArray());
        }

        object ResolveParam(ParameterInfo p, object[] extraArgs)
        {
            bool optional = p.HasDefaultValue || p.GetCustomAttribute<InjectAttribute>()?.Optional == true;
            var v = ResolveMember(p.ParameterType, optional, extraArgs, $"parameter '{p.Name}' of {p.Member.DeclaringType?.Name}.{p.Member.Name}");
            return v == null && p.HasDefaultValue ? p.DefaultValue : v;
        }

        object ResolveMember(Type t, bool optional, object[] extraArgs, string where)
        {
            // The first extra argument assignable to the wanted type is used, and extra arguments
            // left unused are silently dropped, whereas Zenject throws when passed arguments are
            // not consumed.
            var extra = extraArgs?.FirstOrDefault(a => a != null && t.IsInstanceOfType(a));
            if (extra != null) return extra;
            if (TryResolve(t, out var o)) return o;
            if (optional) return t.IsValueType ? Activator.CreateInstance(t) : null;
            throw new ZenjectException($"Unable to resolve '{t.FullName}' while injecting {where}.");
        }
    }

    public enum BindScope { Transient, Single }

    // Fluent binding: To/From* choose how the object is made, As* how often.
    public class Binding
    {
        public Type Concrete { get; private set; }
        public BindScope Scope { get; private set; } = BindScope.Transient;
        internal bool HasInstance;
        internal object Instance;
        bool _fromHierarchy, _made;
        object _cached;

        public Binding(Type[] contracts) { Concrete = contracts.FirstOrDefault(); }

        public Binding To<T>() => To(typeof(T));
        public Binding To(Type t) { Concrete = t; return this; }
        public Binding FromInstance(object instance) { HasInstance = true; Instance = instance; return this; }
        public Binding FromComponentInHierarchy() { _fromHierarchy = true; return this; }
        public Binding AsSingle() { Scope = BindScope.Single; return this; }

        internal object Get(DiContainer c)
        {
            if (HasInstance) { c.Inject(Instance); return Instance; }
            if (Scope != BindScope.Transient && _made) return _cached;
            object o;
            if (_fromHierarchy) o = Object.FindObjectsOfType(Concrete, true).FirstOrDefault() ?? throw new ZenjectException($"No '{Concrete.FullName}' in the scene.");
            else if (Scope == BindScope.Single) o = c.GetSingle(Concrete);
            else o = c.Instantiate(Concrete);
            if (_fromHierarchy) c.Inject(o);
            if (Scope != BindScope.Transient) { _cached = o; _made = true; }
            return o;
        }
    }
}
