// Stand-in for UnityEngine's player loop, coroutines, yield instructions and Time (the engine is not here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator routine;
        internal bool done; internal object wait; internal int frame; internal float until; internal Coroutine waiter;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1; return false;
            }
        }
    }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Starts true in this stub, so a coroutine that yields it resumes on the next Update,
        /// while Unity's operations report false until their work ends.
        /// </summary>
        public virtual bool isDone { get; internal set; } = true;
    }

    public static class Time
    {
        internal static float scaledDelta, fixedNow;
        internal static bool inFixed;
        public static float time { get; internal set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : scaledDelta;
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Gives the raw scaled delta of the current frame, while Unity smooths this value over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime => scaledDelta;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Follows the simulated clock that Tick advances, while Unity's value is wall-clock time
        /// since startup and keeps running between frames.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
    }

    public static class EngineLoop
    {
        enum Msg { Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationFocus, OnApplicationQuit }
        const int Fixed = 0, Update = 1, End = 2;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        public static float FrameStep = 0.05f;

        public static void Tick(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.scaledDelta = deltaTime * Time.timeScale;
            Time.time += Time.scaledDelta;
            WWW.WaitRunning(deltaTime);
            RunStarts();
            Time.inFixed = true;
            try
            {
                // Runs every fixed step the frame covers with no cap, while Unity limits catch-up
                // through Time.maximumDeltaTime.
                while (Time.fixedDeltaTime > 0 && Time.fixedNow + Time.fixedDeltaTime <= Time.time + 1e-5f)
                {
                    Time.fixedNow += Time.fixedDeltaTime;
                    Broadcast(Msg.FixedUpdate);
                    Resume(Fixed);
                }
            }
            finally { Time.inFixed = false; }
            Broadcast(Msg.Update);
            Resume(Update);
            foreach (var i in invokes.ToArray())
            {
                if (Time.time < i.at || !invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, 1e-4f);
                var m = FindMethod(i.owner.GetType(), i.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.owner, m, null);
            }
            Broadcast(Msg.LateUpdate);
            Resume(End);
            foreach (var d in destroys.ToArray())
                if (d.at <= Time.time) { destroys.Remove(d); if (!d.obj.destroyed) DestroyNow(d.obj); }
        }

        public static void Advance(float seconds, float step = 0.05f)
        {
            if (step <= 0) step = FrameStep;
            for (float t = 0; t < seconds - 1e-6f; t += step) Tick(Math.Min(step, seconds - t));
        }

        public static void ResetScene()
        {
            foreach (var g in objects.Where(g => g.transform.parentT == null).ToArray()) if (!g.destroyed) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); startQueue.Clear(); destroys.Clear();
            Time.time = Time.unscaledTime = Time.unscaledDeltaTime = Time.scaledDelta = Time.fixedNow = 0;
            Time.frameCount = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
            PlayerPrefs.Forget();
        }

        // Turns a GameObject into a prefab held outside the scene (as an asset is): it gets no messages, Find and
        // FindObjectsOfType do not see it, and Instantiate makes ordinary scene objects from it. Call before adding components.
        public static GameObject MakePrefab(GameObject go)
        {
            bool was = go.activeInHierarchy;
            go.transform.SetParent(null, false);
            go.asset = true;
            ActiveChanged(go, was);
            return go;
        }

        public static void ApplicationQuit() => Broadcast(Msg.OnApplicationQuit);

        static void Broadcast(Msg msg, object arg = null)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.onEnabled) continue;
                if (msg != Msg.OnApplicationPause && msg != Msg.OnApplicationFocus && msg != Msg.OnApplicationQuit && !mb.started) { mb.started = true; Send(mb, Msg.Start); }
                if (!mb.destroyed && mb.onEnabled) Send(mb, msg, arg);
            }
        }

        static void RunStarts()
        {
            for (int guard = 0; startQueue.Count > 0 && guard < 100; guard++)
            {
                var list = startQueue.ToArray(); startQueue.Clear();
                foreach (var mb in list)
                {
                    mb.queuedStart = false;
                    if (mb.started || mb.destroyed || !mb.onEnabled) continue;
                    mb.started = true; Send(mb, Msg.Start);
                }
            }
        }

        static void Send(MonoBehaviour mb, Msg msg, object arg = null)
        {
            var t = mb.GetType();
            if (!messages.TryGetValue(t, out var ms))
                messages[t] = ms = Enum.GetNames(typeof(Msg)).Select(n => FindMethod(t, n)).ToArray();
            var m = ms[(int)msg];
            if (m != null) Call(mb, m, m.GetParameters().Length == 1 ? new[] { arg ?? false } : null);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var r)) return r;
            for (var t = type; t != null && r == null; t = t.BaseType)
                r = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = r;
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                if (m.GetParameters().Length == 1 && args == null) args = new object[] { null };
                var r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- lifecycle ----
        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.go.activeInHierarchy) Awaken(mb);
        }
        static void Awaken(MonoBehaviour mb)
        {
            mb.awoken = true;
            Send(mb, Msg.Awake);
            if (!mb.destroyed && mb.enabled && mb.go.activeInHierarchy) Enable(mb);
        }
        static void Enable(MonoBehaviour mb)
        {
            mb.onEnabled = true;
            Send(mb, Msg.OnEnable);
            if (!mb.started && !mb.queuedStart) { mb.queuedStart = true; startQueue.Add(mb); }
        }
        static void Disable(MonoBehaviour mb) { mb.onEnabled = false; Send(mb, Msg.OnDisable); }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go == null || !mb.go.activeInHierarchy || !mb.awoken) return;
            if (mb.enabled && !mb.onEnabled) Enable(mb);
            else if (!mb.enabled && mb.onEnabled) Disable(mb);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            if (now) ActivateTree(go); else DeactivateTree(go);
        }
        internal static void ActivateTree(GameObject go)
        {
            foreach (var g in go.Descendants(false).ToArray())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.destroyed || !g.activeInHierarchy) continue;
                    if (!mb.awoken) Awaken(mb);
                    else if (mb.enabled && !mb.onEnabled) Enable(mb);
                }
        }
        static void DeactivateTree(GameObject go)
        {
            foreach (var g in go.Descendants(true).ToArray())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.onEnabled) Disable(mb);
                    StopCoroutines(mb, c => true);
                }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) DeactivateTree(g);
                foreach (var d in g.Descendants(true).ToArray())
                {
                    foreach (var c in d.components.ToArray()) DestroyComponent(c, false);
                    d.destroyed = true;
                    objects.Remove(d);
                }
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c) DestroyComponent(c, true);
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c, bool detach)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnabled) Disable(mb);
                if (mb.awoken) Send(mb, Msg.OnDestroy);
                StopCoroutines(mb, k => true);
                invokes.RemoveAll(i => i.owner == mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            if (detach) c.go.components.Remove(c);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in coroutines) if (c.owner == owner && !c.done && match(c)) c.done = true;
        }

        static void Step(Coroutine c)
        {
            object y;
            try
            {
                if (!c.routine.MoveNext()) { Finish(c); return; }
                y = c.routine.Current;
            }
            catch (Exception e) { Debug.LogException(e); Finish(c); return; }
            if (c.done) return;
            c.wait = y; c.frame = Time.frameCount;
            if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
            else if (y is Coroutine k) { if (k.done) c.wait = null; else k.waiter = c; }
            else if (y is IEnumerator e && !(y is CustomYieldInstruction))
            {
                var child = StartCoroutine(c.owner, e);
                if (child == null || child.done) c.wait = null; else { child.waiter = c; c.wait = child; }
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            var w = c.waiter;
            if (w != null && !w.done && w.wait == c && !w.owner.destroyed) Step(w);
        }

        static void Resume(int phase)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                bool ready;
                try
                {
                    switch (c.wait)
                    {
                        case WaitForEndOfFrame _: ready = phase == End; break;
                        case WaitForFixedUpdate _: ready = phase == Fixed; break;
                        case WaitForSeconds _: ready = phase == Update && Time.frameCount > c.frame && Time.time >= c.until; break;
                        case Coroutine k: ready = k.done; break;
                        case CustomYieldInstruction y: ready = phase == Update && !y.keepWaiting; break;
                        case AsyncOperation a: ready = phase == Update && a.isDone; break;
                        default: ready = phase == Update && Time.frameCount > c.frame; break;
                    }
                }
                catch (Exception e) { Debug.LogException(e); c.done = true; continue; }
                if (ready) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
            => invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
    }
}
