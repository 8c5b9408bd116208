// Stand-in for the engine's player loop (UnityEngine): scene roots, life-cycle messages, frames, coroutines, Invoke, Destroy, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<Transform> Roots = new List<Transform>();
        public static IReadOnlyList<Transform> RootTransforms => Roots;
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        class Call { public MonoBehaviour mb; public string name; public double due; }
        static List<Call> invokes = new List<Call>();
        static List<Object> doomed = new List<Object>();
        internal static int frame;
        public static event Action OnReset;

        public static void Tick(float dt = 1f / 60f)
        {
            frame++;
            Time.Advance(dt);
            Input.BeginFrame();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
            // One physics step per frame with the frame's deltaTime, and FixedUpdate is never
            // sent; Unity steps physics at a fixed timestep, zero or more times per frame.
            Physics2D.Step(Time.deltaTime);
            // Update is the only per-frame message sent; LateUpdate, which Unity sends after
            // Update, is not.
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Send(mb, "Update");
            foreach (MonoBehaviour mb in behaviours.ToArray())
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (!c.done && !mb.destroyed && mb.gameObject.activeInHierarchy && c.Ready) c.Step();
            foreach (Call c in invokes.ToArray())
            {
                if (!invokes.Contains(c) || c.due > Time.exactTime + 1e-6) continue;
                invokes.Remove(c);
                if (c.mb.destroyed) continue;
                if (Find(c.mb.GetType(), c.name, 0) == null) Debug.LogError("Trying to Invoke method: " + c.mb.GetType().Name + "." + c.name + " couldn't be called.");
                else Send(c.mb, c.name);
            }
            Object[] dying = doomed.ToArray();
            doomed.Clear();
            foreach (Object o in dying) DestroyNow(o);
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (int i = 0, n = (int)Math.Ceiling(seconds / dt - 1e-4); i < n; i++) Tick(dt);
        }

        public static void Reset()
        {
            foreach (GameObject g in AllObjects().ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            Roots.Clear(); behaviours.Clear(); invokes.Clear(); doomed.Clear();
            frame = 0;
            Time.ResetClock();
            Input.Clear();
            PlayerPrefs.Clear();
            Physics2D.Clear();
            Random.InitState(0);
            OnReset?.Invoke();
        }

        internal static IEnumerable<GameObject> AllObjects() { foreach (Transform r in Roots.ToArray()) foreach (GameObject g in r.Walk()) yield return g; }
        internal static void AddRoot(Transform t) => Roots.Add(t);
        internal static void Register(MonoBehaviour mb) => behaviours.Add(mb);

        static Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo Find(Type type, string name, int args)
        {
            (Type, string, int) key = (type, name, args);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name).ToArray();
                if (ms.Length > 0) found = ms.FirstOrDefault(m => m.GetParameters().Length == args) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            return cache[key] = found;
        }
        internal static void Send(object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
                // Any message that returns an IEnumerator is run as a coroutine, Awake and Update
                // included, whereas Unity accepts that only for Start and some event messages.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
        }

        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.onEnabled = true; Send(mb, "OnEnable"); }
        }
        internal static void Deactivate(Component c)
        {
            if (c is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
        }
        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (nowActive) { if (g.activeInHierarchy) Activate(c); }
                else { Deactivate(c); if (c is MonoBehaviour mb) mb.StopAllCoroutines(); }
            }
            foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject._active) ActivationChanged(t.gameObject, nowActive);
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time) => invokes.Add(new Call { mb = mb, name = name, due = Time.exactTime + time });
        internal static void CancelInvoke(MonoBehaviour mb, string name) => invokes.RemoveAll(c => c.mb == (object)mb && (name == null || c.name == name));

        internal static void DestroyLater(Object o) { if (!ReferenceEquals(o, null)) doomed.Add(o); }
        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is Transform tr) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (o is GameObject g)
            {
                List<GameObject> all = g.transform.Walk().ToList();
                foreach (GameObject x in all) foreach (Component c in x.components) { Deactivate(c); if (c is MonoBehaviour mb) mb.StopAllCoroutines(); }
                foreach (GameObject x in all) foreach (Component c in x.components) if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                Transform t = g.transform;
                if (t._parent != null) t._parent.children.Remove(t); else Roots.Remove(t);
                foreach (GameObject x in all) { x.destroyed = true; foreach (Component c in x.components) { c.destroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); } }
                return;
            }
            if (o is Component comp)
            {
                Deactivate(comp);
                if (comp is MonoBehaviour mb) { mb.StopAllCoroutines(); if (mb.awoken) Send(mb, "OnDestroy"); behaviours.Remove(mb); }
                comp.gameObject?.components.Remove(comp);
            }
            o.destroyed = true;
        }
    }

    public static class Time
    {
        internal static double exactTime, exactUnscaled;
        public static float time => (float)exactTime;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// deltaTime is the caller's dt times timeScale with no upper clamp, unlike Unity's cap at
        /// Time.maximumDeltaTime; for example Tick(0.5f) at timeScale 2 adds 1 second to exactTime
        /// and 0.5 to exactUnscaled.
        /// </summary>
        internal static void Advance(float dt) { unscaledDeltaTime = dt; deltaTime = dt * timeScale; exactTime += deltaTime; exactUnscaled += dt; }
        internal static void ResetClock() { exactTime = exactUnscaled = 0; deltaTime = unscaledDeltaTime = 0; timeScale = 1f; }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitUntil : YieldInstruction { internal Func<bool> predicate; public WaitUntil(Func<bool> predicate) { this.predicate = predicate; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        double until;
        int lastFrame;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal bool Ready
        {
            get
            {
                if (Engine.frame <= lastFrame) return false;
                try
                {
                    switch (wait)
                    {
                        case WaitForSeconds _: return Time.exactTime + 1e-6 >= until;
                        case WaitUntil u: return u.predicate();
                        case Coroutine c: return c.done;
                        default: return true;
                    }
                }
                catch (Exception e) { Debug.LogException(e); Finish(); return false; }
            }
        }
        void Finish() { done = true; owner.coroutines.Remove(this); }
        internal void Step()
        {
            lastFrame = Engine.frame;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (done) return;
                if (!more) { stack.Pop(); if (stack.Count == 0) Finish(); continue; }
                wait = top.Current;
                if (wait is IEnumerator nested) { stack.Push(nested); continue; }
                if (wait is WaitForSeconds w) until = Time.exactTime + w.seconds;
                return;
            }
        }
    }
}
