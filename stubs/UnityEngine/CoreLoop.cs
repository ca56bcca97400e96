// Stands in for the Unity engine's player loop (messages, Time, coroutines, Invoke, Destroy, Instantiate, serializer defaults): plain stand-in that the host drives with EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Always the scaled frame time, even inside FixedUpdate, where Unity returns
        /// Time.fixedTime instead.
        /// </summary>
        public static float time => (float)EngineHost.scaledTime;
        public static float unscaledTime => (float)EngineHost.realTime;
        /// <summary>
        /// Advances only by the dt passed to Step, never with the wall clock as in Unity, so it
        /// always equals unscaledTime.
        /// </summary>
        public static float realtimeSinceStartup => (float)EngineHost.realTime;
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get => EngineHost.FixedDeltaTime; set => EngineHost.FixedDeltaTime = value; }
        static float scale = 1f;
        public static float timeScale
        {
            get => scale;
            // Only negative values are refused here; Unity also rejects values above 100.
            set { if (value < 0f) Debug.LogError("Time.timeScale is out of range."); else scale = value; }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float seconds; double until = -1;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        public override bool keepWaiting
        {
            get { if (until < 0) until = EngineHost.realTime + seconds; return EngineHost.realTime + 1e-5 < until; }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int kind, frame;      // kind: 0 next frame, 1 scaled seconds, 2 end of frame, 3 fixed step, 4 another coroutine, 5 async operation
        internal double until;
        internal object on;
    }

    sealed class Timer
    {
        internal MonoBehaviour owner;
        internal string name;
        internal double due, rate;
        internal bool dead;
    }

    public static class EngineHost
    {
        public static float FixedDeltaTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static bool behaviourGone;
        static readonly List<Behaviour> startQueue = new List<Behaviour>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        internal static double scaledTime, realTime;
        static double fixedAccum;
        internal static int suspend;
        internal static bool inFrame;

        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.comps) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); timers.Clear(); coroutines.Clear(); startQueue.Clear(); destroyQueue.Clear();
            scaledTime = realTime = fixedAccum = 0; suspend = 0; inFrame = false;
            FixedDeltaTime = 0.02f;
            Time.timeScale = 1f; Time.deltaTime = Time.unscaledDeltaTime = Time.fixedTime = 0f; Time.frameCount = 0;
            SceneManager.Reset();
            Input.Reset();
            QualitySettings.SetQualityLevel(2);
        }

        public static void RegisterScene(int buildIndex, string name, Action build) => SceneManager.registered[buildIndex] = (name, build);

        // Builds objects with Awake/OnEnable held back until the end, as a loading scene does once its inspector values are set.
        public static void Build(Action build)
        {
            suspend++;
            try { build(); }
            finally { suspend--; }
            if (suspend == 0) foreach (GameObject go in objects.ToArray()) if (go.transform.parentT is null) Refresh(go);
        }

        // A prefab: an object outside every scene, never updated, for Instantiate to copy (children parented to it are prefab parts too).
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.sceneData = null;
            return go;
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (Behaviour b in behaviours.ToArray()) if (b.enabled && !b.destroyed && b.gameObject.Live) Messages.Send(b, "OnApplicationPause", paused);
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (double t = 0; t + 1e-6 < seconds; t += dt) Step(dt);
        }

        public static void Step(float dt)
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = dt;
                float sdt = dt * Time.timeScale;
                Time.deltaTime = sdt;
                realTime += dt; scaledTime += sdt;
                RunStarts();
                fixedAccum += sdt;
                // Every fixed step the accumulated time allows runs in this frame, so a 1 s dt
                // gives 50 steps at 0.02 s, whereas Unity first caps the frame's time by
                // Time.maximumDeltaTime (a third of a second by default), so fewer steps would
                // run.
                while (FixedDeltaTime > 0 && fixedAccum + 1e-6 >= FixedDeltaTime)
                {
                    fixedAccum -= FixedDeltaTime;
                    Time.fixedTime += FixedDeltaTime;
                    Time.deltaTime = FixedDeltaTime;
                    Loop(2);
                    Physics.FixedStep();
                    Resume(3);
                    Time.deltaTime = sdt;
                }
                Input.FrameUpdate();
                RunStarts();
                Loop(0);
                Resume(0);
                RunTimers();
                Loop(1);
                // WaitForEndOfFrame resumes right after LateUpdate with nothing rendered in
                // between; Unity resumes it only after the frame's cameras and GUI have rendered.
                Resume(2);
                SceneManager.EndFrame();
                RunDestroys();
                Input.EndFrame();
            }
            finally { inFrame = false; }
        }

        // Destroy asked for (without delay) on it or above it: its Start is not called.
        static bool Doomed(Behaviour b)
        {
            if (b.doomed) return true;
            for (Transform t = b.transform; t is not null; t = t.parentT) if (t.gameObject.doomed) return true;
            return false;
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                Behaviour[] q = startQueue.ToArray();
                startQueue.Clear();
                foreach (Behaviour b in q)
                {
                    b.startQueued = false;
                    if (b.destroyed || b.started || !b.enabled || !b.gameObject.Live || Doomed(b)) continue;
                    b.started = true;
                    b.loop = Messages.LoopCalls(b);
                    Messages.Send(b, "Start", null);
                }
            }
        }

        // Update (0), LateUpdate (1) or FixedUpdate (2) to the started, enabled behaviours on live objects.
        static void Loop(int slot)
        {
            if (behaviourGone) { behaviours.RemoveAll(b => b.destroyed); behaviourGone = false; }
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.enabled && !b.destroyed && b.loop[slot] != null && b.gameObject.Live) Messages.Run(b.loop[slot]);
        }

        // Awake and OnEnable for the live behaviours below go (once each), OnDisable for those no longer live; coroutines stop on deactivation.
        internal static void Refresh(GameObject go)
        {
            List<Component> cs = go.comps;
            for (int i = 0; i < cs.Count; i++)
                if (cs[i] is Behaviour b) Wake(b);
            foreach (Transform ch in go.transform.children.ToArray()) Refresh(ch.gameObject);
        }

        internal static void Wake(Behaviour b)
        {
            if (b.destroyed) return;
            GameObject go = b.gameObject;
            bool live = go.Live;
            if ((!live || !b.enabled) && b.onEnabled) { b.onEnabled = false; Messages.Send(b, "OnDisable", null); }
            if (coroutines.Count > 0 && !go.activeInHierarchy && b is MonoBehaviour mb) StopCoroutines(mb, c => true);
            if (!live || suspend > 0) return;
            if (!b.awoken) { b.awoken = true; Messages.Send(b, "Awake", null); }
            if (b.enabled && !b.onEnabled && go.Live && !b.destroyed)
            {
                b.onEnabled = true;
                Messages.Send(b, "OnEnable", null);
                if (!b.started && !b.startQueued) { b.startQueued = true; startQueue.Add(b); }
            }
        }

        internal static void SetScene(GameObject go, SceneData d)
        {
            go.sceneData = d;
            foreach (Transform ch in go.transform.children) SetScene(ch.gameObject, d);
        }

        internal static Component NewComponent(GameObject go, Type type)
        {
            GameObject prev = GameObject.constructing;
            GameObject.constructing = go;
            try
            {
                var c = (Component)Activator.CreateInstance(type, true);
                c.gameObject = go;
                go.comps.Add(c);
                if (c is Behaviour b) behaviours.Add(b);
                return c;
            }
            finally { GameObject.constructing = prev; }
        }

        // ---- Destroy ----
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            if (t <= 0) obj.doomed = true;
            destroyQueue.Add((obj, t > 0 ? scaledTime + t : double.NegativeInfinity));
        }

        static void RunDestroys()
        {
            if (destroyQueue.Count == 0) return;
            var due = destroyQueue.FindAll(d => d.due <= scaledTime + 1e-5);
            destroyQueue.RemoveAll(d => d.due <= scaledTime + 1e-5);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                Kill(go);
                go.transform.parentT?.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) { KillComponent(c); c.gameObject.comps.Remove(c); }
            else obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.comps.ToArray()) if (!(c is Transform)) KillComponent(c);
            foreach (Transform ch in go.transform.children.ToArray()) Kill(ch.gameObject);
            go.destroyed = go.transform.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.onEnabled) { b.onEnabled = false; Messages.Send(b, "OnDisable", null); }
                if (b.awoken) Messages.Send(b, "OnDestroy", null);
                if (b is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelTimers(mb, null); }
            }
            c.destroyed = true;
            behaviourGone = true;
        }

        // ---- Invoke ----
        internal static void AddTimer(MonoBehaviour owner, string name, float time, float rate)
        {
            if (rate == 0f) { Debug.LogError("Invoke repeat rate has to be larger than 0.00001F"); return; }
            timers.Add(new Timer { owner = owner, name = name, due = scaledTime + time, rate = rate });
        }

        internal static void CancelTimers(MonoBehaviour owner, string name)
        {
            timers.RemoveAll(t => { bool m = ReferenceEquals(t.owner, owner) && (name == null || t.name == name); if (m) t.dead = true; return m; });
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                // As in Unity, a call runs at most once a frame, even when its repeat is shorter than the frame.
                if (t.dead || scaledTime + 1e-5 < t.due) continue;
                if (t.owner.destroyed) { t.dead = true; timers.Remove(t); continue; }
                if (t.rate < 0) { t.dead = true; timers.Remove(t); } else t.due = Math.Max(t.due + t.rate, scaledTime + t.rate);
                if (!Messages.Send(t.owner, t.name, null))
                    Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
            }
        }

        // ---- Coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, owner) && !c.done && match(c)) c.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator e2) { co.stack.Push(e2); continue; }
                co.frame = Time.frameCount; co.on = y;
                switch (y)
                {
                    case WaitForSeconds w: co.kind = 1; co.until = scaledTime + w.seconds; break;
                    case WaitForEndOfFrame _: co.kind = 2; break;
                    case WaitForFixedUpdate _: co.kind = 3; break;
                    case Coroutine _: co.kind = 4; break;
                    case AsyncOperation _: co.kind = 5; break;
                    default: co.kind = 0; break;
                }
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static void Resume(int phase)
        {
            if (coroutines.Count == 0) return;
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) { co.done = true; continue; }
                bool go = phase switch
                {
                    2 => co.kind == 2,
                    3 => co.kind == 3,
                    _ => co.frame < Time.frameCount && (co.kind == 0 || co.kind == 1 && scaledTime + 1e-5 >= co.until
                        || co.kind == 4 && ((Coroutine)co.on).done || co.kind == 5 && ((AsyncOperation)co.on).isDone),
                };
                if (go) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 p, Quaternion r)? pose)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                copy.name = so.name + "(Clone)";
                Serializer.CopyFields(so, copy, map, 0);
                return copy;
            }
            GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
            GameObject root;
            suspend++;
            try
            {
                root = CloneTree(src, map);
                root.name = src.name + "(Clone)";
                foreach (var kv in map)
                    if (kv.Key is Component c && !(c is Transform)) Serializer.CopyFields(c, kv.Value, map, 0);
                if (parent is not null) root.transform.SetParent(parent, worldStays);
                if (pose.HasValue) root.transform.SetPositionAndRotation(pose.Value.p, pose.Value.r);
                else if (parent is null) root.transform.SetPositionAndRotation(src.transform.position, src.transform.rotation);
            }
            finally { suspend--; }
            if (suspend == 0) Refresh(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { active = src.active, tag = src.tag, layer = src.layer };
            map[src] = go;
            map[src.transform] = go.transform;
            Transform s = src.transform, d = go.transform;
            d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = NewComponent(go, c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                map[c] = n;
            }
            foreach (Transform ch in s.children) CloneTree(ch.gameObject, map).transform.SetParent(d, false);
            return go;
        }
    }

    // Unity messages are found by name (public or private, inherited too) and cached per type.
    static class Messages
    {
        sealed class Msg { internal MethodInfo m; internal int argc; }
        static readonly Dictionary<(Type, string), Msg> cache = new Dictionary<(Type, string), Msg>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static Msg Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out Msg msg)) return msg;
            for (Type t = type; t != null && msg == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && (msg == null || msg.argc == 1))
                        msg = new Msg { m = m, argc = m.GetParameters().Length };
            return cache[(type, name)] = msg;
        }

        static readonly string[] loopNames = { "Update", "LateUpdate", "FixedUpdate" };

        // Update, LateUpdate and FixedUpdate of a behaviour as delegates, made once at its Start.
        internal static Action[] LoopCalls(Behaviour b)
        {
            var r = new Action[3];
            for (int i = 0; i < 3; i++)
            {
                Msg msg = Find(b.GetType(), loopNames[i]);
                if (msg == null) continue;
                if (msg.argc == 0 && msg.m.ReturnType == typeof(void)) r[i] = (Action)Delegate.CreateDelegate(typeof(Action), b, msg.m);
                else { string n = loopNames[i]; r[i] = () => Send(b, n, null); }
            }
            return r;
        }

        internal static void Run(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // Calls the message on target if it has one and returns what it returned.
        internal static object Call(object target, string name, object arg) => Invoke(Find(target.GetType(), name), target, arg);

        static object Invoke(Msg msg, object target, object arg)
        {
            if (msg == null) return null;
            try { return msg.m.Invoke(target, msg.argc == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        // Sends a message to a behaviour; one that returns an IEnumerator (an IEnumerator Start) runs as a coroutine.
        internal static bool Send(Behaviour b, string name, object arg)
        {
            Msg msg = Find(b.GetType(), name);
            if (msg == null) return false;
            if (Invoke(msg, b, arg) is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            return true;
        }
    }

    // What Unity's serializer does to a component's fields: defaults on creation, and the copy Instantiate makes.
    static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> serFields = new Dictionary<Type, FieldInfo[]>(), copyFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engine = typeof(Object).Assembly;
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static FieldInfo[] Fields(Type type, bool all)
        {
            Dictionary<Type, FieldInfo[]> cache = all ? copyFields : serFields;
            if (cache.TryGetValue(type, out FieldInfo[] r)) return r;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                    if (!f.IsLiteral && !f.IsInitOnly && (all && t.Assembly == engine || !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
                        list.Add(f);
            return cache[type] = list.ToArray();
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool IsSerClass(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && t.Assembly != typeof(object).Assembly && !t.IsPrimitive && !t.IsEnum;

        internal static void Defaults(object obj, int depth)
        {
            foreach (FieldInfo f in Fields(obj.GetType(), false))
            {
                Type ft = f.FieldType;
                object v = f.GetValue(obj);
                if (v == null)
                {
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (IsList(ft)) v = Activator.CreateInstance(ft);
                    else if (ft.IsClass && IsSerClass(ft) && depth < 7 && ft.GetConstructor(Type.EmptyTypes) != null) { v = Activator.CreateInstance(ft); Defaults(v, depth + 1); }
                    if (v != null) f.SetValue(obj, v);
                }
                else if (depth < 7 && IsSerClass(ft)) { Defaults(v, depth + 1); if (ft.IsValueType) f.SetValue(obj, v); }
            }
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType(), true)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v is Delegate) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                var a = (Array)v;
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                if (t.GetElementType().IsValueType && !IsSerClass(t.GetElementType())) Array.Copy(a, r, a.Length);
                else for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return r;
            }
            if (IsList(t))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(CopyValue(e, map, depth));
                return l;
            }
            if (depth < 10 && IsSerClass(t) && (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null))
            {
                object n = Activator.CreateInstance(t, true);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            // A type the serializer does not handle, such as a Dictionary, is handed over as the
            // same instance, so clone and original share it; Unity leaves such a field in the
            // clone as the clone's own field initializer set it.
            return v;
        }
    }
}
