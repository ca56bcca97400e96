// Stands in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject): plain stand-in run by EngineHost's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }

    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed, doomed;
        string ownName = "";

        public string name
        {
            get => this is Component c && c.gameObject is not null ? ((Object)c.gameObject).ownName : ownName;
            set { if (this is Component c && c.gameObject is not null) ((Object)c.gameObject).ownName = value; else ownName = value; }
        }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object obj) => EngineHost.QueueDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => EngineHost.QueueDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => SceneManager.KeepOnLoad(target);

        public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)EngineHost.Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)EngineHost.Clone(original, parent, worldPositionStays, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)EngineHost.Clone(original, null, false, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)EngineHost.Clone(original, parent, false, (position, rotation));

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.objects)
                if (go.Live) foreach (Component c in go.comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in EngineHost.objects)
                if (go.Live) foreach (Component c in go.comps) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        [ThreadStatic] internal static GameObject constructing;
        internal readonly List<Component> comps = new List<Component>();
        internal SceneData sceneData;
        internal bool active = true;
        /// <summary>
        /// Any string can be assigned here, whereas Unity throws when the tag is not defined in its
        /// tag manager.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted here, while Unity rejects layers outside 0 to 31 with an error.
        /// </summary>
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneData = SceneManager.Target;
            EngineHost.objects.Add(this);
            transform = (Transform)EngineHost.NewComponent(this, typeof(Transform));
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);
        internal bool Live => sceneData != null && activeInHierarchy;
        public Scene scene => new Scene(sceneData);
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineHost.Refresh(this);
        }
        /// <summary>
        /// A plain string comparison, so an undefined tag just yields false, while Unity also
        /// reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = EngineHost.NewComponent(this, type);
            Serializer.Defaults(c, 0);
            if (c is Behaviour b) EngineHost.Wake(b);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in comps) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in comps) if (c is T t) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(transform, l, includeInactive); return l.ToArray(); }
        static void Collect<T>(Transform t, List<T> l, bool inactive)
        {
            if (!inactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.comps) if (c is T x) l.Add(x);
            foreach (Transform ch in t.children) Collect(ch, l, inactive);
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t is not null; t = t.parentT)
                if (includeInactive || t.gameObject.activeInHierarchy) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (Component c in comps.ToArray())
                if (c is Behaviour b && !b.destroyed) found |= Messages.Send(b, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        /// <summary>
        /// The options argument only reaches the child calls, and each object is sent to with
        /// DontRequireReceiver, so no "no receiver" error is ever logged here, unlike Unity, which
        /// logs one under RequireReceiver when nothing in the hierarchy receives the message.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform ch in transform.children.ToArray()) if (ch.gameObject.activeInHierarchy) ch.gameObject.BroadcastMessage(methodName, parameter, options);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.objects) if (go.Live && go.name == name) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) { GameObject[] a = FindGameObjectsWithTag(tag); return a.Length > 0 ? a[0] : null; }
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.FindAll(g => g.Live && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; } = GameObject.constructing;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : gameObject.GetComponent<T>();
        /// <summary>
        /// In this stub only the generic overload throws MissingReferenceException on a destroyed
        /// component; this Type overload and the other lookups below pass straight to the
        /// GameObject without that check, whereas Unity throws when any member of a destroyed
        /// component is used.
        /// </summary>
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        bool en = true;
        internal bool awoken, onEnabled, started, startQueued;
        internal Action[] loop;
        public bool enabled
        {
            get => en;
            set { if (en == value) return; en = value; EngineHost.Wake(this); }
        }
        public bool isActiveAndEnabled => en && onEnabled;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null) => EngineHost.StartCoroutine(this, Messages.Call(this, methodName, value) as IEnumerator, methodName);
        public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutines(this, c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(string methodName) => EngineHost.StopCoroutines(this, c => c.method == methodName);
        public void StopAllCoroutines() => EngineHost.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => EngineHost.AddTimer(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddTimer(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineHost.CancelTimers(this, null);
        public void CancelInvoke(string methodName) => EngineHost.CancelTimers(this, methodName);
        public bool IsInvoking() => EngineHost.timers.Exists(t => ReferenceEquals(t.owner, this));
        public bool IsInvoking(string methodName) => EngineHost.timers.Exists(t => ReferenceEquals(t.owner, this) && t.name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.Defaults(so, 0);
            Messages.Call(so, "Awake", null);
            Messages.Call(so, "OnEnable", null);
            return so;
        }
    }
}
