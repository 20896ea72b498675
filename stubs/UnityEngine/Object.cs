// Stand-in for UnityEngine's Object, Component, Behaviour, MonoBehaviour, GameObject and Transform (the engine is not here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value ?? ""; }
        public int GetInstanceID() => id;
        /// <summary>
        /// Gives the short type name, as in "Cube (GameObject)". Unity prints the
        /// namespace-qualified name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object o) => o is Object b ? this == b : o == null && destroyed;
        public override int GetHashCode() => id;
        internal Object CloneRaw() { var o = (Object)MemberwiseClone(); o.id = ++nextId; o.destroyed = false; return o; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static void Destroy(Object obj, float t = 0f) { if (!Dead(obj)) EngineLoop.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (!Dead(obj)) EngineLoop.DestroyNow(obj); }
        /// <summary>
        /// This body is empty, so the object gets no special status. In Unity, the call keeps the
        /// object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)FindAll(typeof(T), includeInactive).FirstOrDefault();
        public static Object FindObjectOfType(Type type) => FindAll(type, false).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindAll(typeof(T), false).Cast<T>().ToArray();
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => FindAll(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type, bool includeInactive) => FindAll(type, includeInactive).ToArray();

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (var go in EngineLoop.objects.ToArray())
            {
                if (go.destroyed || !includeInactive && !go.activeInHierarchy || !go.InScene) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour mb) EngineLoop.EnabledChanged(mb); }
        }
        public bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started, queuedStart;
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, c => c.routine == routine);
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true, asset;
        public Transform transform { get; internal set; }
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws a UnityException when a tag not
        /// defined in the project's tag list is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => !destroyed && selfActive && (transform.parentT == null ? !asset : transform.parentT.go.activeInHierarchy);
        internal bool InScene => transform.root.go.asset == false;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rect, bool register = true)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
            if (register) EngineLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            EngineLoop.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (t == typeof(RectTransform) || t == typeof(Transform))
            {
                if (t == typeof(RectTransform) && !(transform is RectTransform)) transform.Replace(new RectTransform());
                return transform;
            }
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            var c = (Component)Activator.CreateInstance(t, true);
            Cloner.FillSerialized(c);
            AttachComponent(c);
            EngineLoop.ComponentAdded(c);
            return c;
        }
        internal void AttachComponent(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) EngineLoop.behaviours.Add(mb);
        }

        static bool Live(Component c) => !c.destroyed;
        public T GetComponent<T>() { foreach (var c in components) if (c is T t && Live(c)) return t; return default; }
        public Component GetComponent(Type t) => components.FirstOrDefault(c => Live(c) && t.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(Live).OfType<T>().ToArray();
        public Component[] GetComponents(Type t) => components.Where(c => Live(c) && t.IsInstanceOfType(c)).ToArray();

        internal IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in transform.children.ToArray())
                foreach (var d in ch.go.Descendants(includeInactive)) yield return d;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false)
            => Descendants(includeInactive).SelectMany(g => g.GetComponents(t)).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => Descendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>(bool includeInactive = false) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.go.activeInHierarchy) r.AddRange(t.go.GetComponents<T>());
            return r.ToArray();
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            var path = name.TrimStart('/').Split('/');
            foreach (var go in EngineLoop.objects.ToArray())
            {
                if (go.destroyed || go.transform.parent != null || go.name != path[0]) continue;
                var t = path.Length == 1 ? go.transform : go.transform.Find(string.Join("/", path.Skip(1)));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            if (path.Length > 1 && name[0] != '/')
                foreach (var go in EngineLoop.objects.ToArray())
                    if (!go.destroyed && go.activeInHierarchy && go.name == path[0])
                    { var t = go.transform.Find(string.Join("/", path.Skip(1))); if (t != null && t.go.activeInHierarchy) return t.go; }
            if (path.Length == 1)
                return EngineLoop.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub. Unity throws a
        /// UnityException for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
            => EngineLoop.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lpos, lscale = Vector3.one;
        Quaternion lrot = Quaternion.identity;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        /// <summary>
        /// Iterates over a copy of the child list taken when the loop starts, so reparenting or
        /// adding children inside the loop does not change which children are visited. Unity's
        /// enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public void SetSiblingIndex(int i)
        {
            if (parentT == null) { EngineLoop.objects.Remove(go); EngineLoop.objects.Insert(Math.Clamp(i, 0, EngineLoop.objects.Count), go); return; }
            var l = parentT.children; l.Remove(this); l.Insert(Math.Clamp(i, 0, l.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            for (var a = p; a != null; a = a.parentT)
                if (a == this) { Debug.LogError($"Cannot put {name} under itself or one of its children"); return; }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; lscale = Div(ws, parentT != null ? parentT.lossyScale : Vector3.one); }
            EngineLoop.ActiveChanged(go, was);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.children.FirstOrDefault(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 localPosition { get => lpos; set { lpos = value; } }
        public Quaternion localRotation { get => lrot; set { lrot = value; } }
        public Vector3 localScale { get => lscale; set { lscale = value; } }
        public Vector3 localEulerAngles { get => lrot.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Quaternion rotation
        {
            get => parentT == null ? lrot : parentT.rotation * lrot;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? lscale : Vector3.Scale(parentT.lossyScale, lscale);
        public Vector3 position
        {
            get => parentT == null ? lpos : parentT.TransformPoint(lpos);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);

        internal virtual void CopyFrom(Transform s) { lpos = s.lpos; lrot = s.lrot; lscale = s.lscale; }
        internal void Replace(Transform n)
        {
            n.go = go; n.CopyFrom(this);
            n.parentT = parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = n;
            n.children.AddRange(children);
            foreach (var c in children) c.parentT = n;
            go.components[go.components.IndexOf(this)] = n;
            go.transform = n;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Rect rect
        {
            get
            {
                var size = sizeDelta;
                if (parentT is RectTransform p) { var ps = p.rect.size; size += Vector2.Scale(ps, anchorMax - anchorMin); }
                return new Rect(-size.x * pivot.x, -size.y * pivot.y, size.x, size.y);
            }
        }
        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            if (s is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
        }
    }
}
