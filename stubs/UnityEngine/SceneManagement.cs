// Stands in for the Unity engine's scene management (build-indexed scenes the host registers, single and additive loads, async loads held at 0.9): plain stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal Action activate;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        internal string name;
        internal int buildIndex;
        internal bool loaded = true;
    }

    public struct Scene
    {
        internal readonly SceneData d;
        internal Scene(SceneData d) { this.d = d; }
        public string name => d?.name;
        public int buildIndex => d?.buildIndex ?? -1;
        public bool isLoaded => d != null && d.loaded;
        public bool IsValid() => d != null;
        public GameObject[] GetRootGameObjects()
        {
            SceneData s = d;
            return s == null ? new GameObject[0] : EngineHost.objects.FindAll(g => !g.destroyed && g.sceneData == s && g.transform.parentT is null).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.d == b.d;
        public static bool operator !=(Scene a, Scene b) => a.d != b.d;
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, (string name, Action build)> registered = new Dictionary<int, (string, Action)>();
        static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static readonly List<Action> pending = new List<Action>();
        static SceneData active, ddol, building;

        static SceneManager() { Reset(); }

        internal static SceneData Target => building ?? active;

        internal static void Reset()
        {
            loaded.Clear(); asyncOps.Clear(); pending.Clear();
            building = null;
            ddol = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };
            active = new SceneData { name = NameOf(0), buildIndex = 0 };
            loaded.Add(active);
        }

        static string NameOf(int index) => registered.TryGetValue(index, out var r) ? r.name : "Scene" + index;
        static int IndexOf(string name)
        {
            foreach (var kv in registered) if (kv.Value.name == name) return kv.Key;
            return -1;
        }

        public static int sceneCount => loaded.Count;
        public static Scene GetActiveScene() => new Scene(active);
        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);
        public static bool SetActiveScene(Scene scene) { if (!scene.isLoaded) return false; active = scene.d; return true; }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Request(() => Load(sceneBuildIndex, NameOf(sceneBuildIndex), mode));
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Request(() => Load(IndexOf(sceneName), sceneName, mode));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Async(() => Load(sceneBuildIndex, NameOf(sceneBuildIndex), mode));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Async(() => Load(IndexOf(sceneName), sceneName, mode));
        public static bool UnloadScene(Scene scene) { Request(() => Unload(scene.d)); return scene.isLoaded; }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go.transform.parent != null) { Debug.LogError("Gameobject is not a root in a scene"); return; }
            if (scene.isLoaded) EngineHost.SetScene(go, scene.d);
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            EngineHost.SetScene(go, ddol);
        }

        // Loads and unloads asked for during a frame happen at its end, as Unity's do.
        static void Request(Action a) { if (EngineHost.inFrame) pending.Add(a); else a(); }

        static AsyncOperation Async(Action load)
        {
            var op = new AsyncOperation { activate = load };
            asyncOps.Add(op);
            return op;
        }

        // Each frame the first async load moves on: 0.45, then 0.9, where it waits for allowSceneActivation.
        internal static void EndFrame()
        {
            if (asyncOps.Count > 0)
            {
                AsyncOperation op = asyncOps[0];
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    asyncOps.RemoveAt(0);
                    op.activate();
                    op.progress = 1f;
                    op.isDone = true;
                }
                else if (op.progress < 0.9f) op.progress = op.progress + 0.45f >= 0.9f ? 0.9f : op.progress + 0.45f;
            }
            while (pending.Count > 0)
            {
                Action a = pending[0];
                pending.RemoveAt(0);
                a();
            }
        }

        static void Load(int index, string name, LoadSceneMode mode)
        {
            var d = new SceneData { name = name, buildIndex = index };
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in loaded) DestroyRoots(s);
                loaded.Clear();
                active = d;
            }
            loaded.Add(d);
            // An index or name that was never registered still adds an empty scene, with build
            // index -1 for an unknown name. In Single mode this happens after the old scenes are
            // already destroyed. Unity instead logs an error and loads nothing.
            if (!registered.TryGetValue(index, out var r) || r.build == null) return;
            SceneData prev = building;
            building = d;
            try { EngineHost.Build(r.build); }
            finally { building = prev; }
        }

        static void Unload(SceneData d)
        {
            if (d == null || !loaded.Contains(d)) return;
            if (loaded.Count == 1) { Debug.LogWarning("Unloading the last loaded scene is not supported."); return; }
            DestroyRoots(d);
            loaded.Remove(d);
            if (active == d) active = loaded[0];
        }

        static void DestroyRoots(SceneData s)
        {
            s.loaded = false;
            foreach (GameObject go in EngineHost.objects.ToArray())
                if (!go.destroyed && go.sceneData == s && go.transform.parentT is null) EngineHost.DestroyNow(go);
        }
    }
}
