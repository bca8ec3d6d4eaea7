// Stand-in for the Unity engine's player loop: scenes, the frame loop (Start, Update, coroutines,
// end-of-frame destroys and scene loads), virtual time and the life-cycle calls. The Player drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        public string name;
        public bool live;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    /// <summary>The part of the engine that the Player (the start) drives.</summary>
    public static class Engine
    {
        internal static readonly List<SceneData> scenes = new List<SceneData>();
        internal static SceneData buildingScene;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Action> endOfFrame = new List<Action>();
        internal static float time;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Builds the named scene's objects; false when the Player has no such scene.</summary>
        public static Func<string, bool> SceneBuilder;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Mouse buttons held (index 0 left, 1 right), set by the Player's mouse command.</summary>
        public static readonly bool[] MouseButtons = new bool[3];

        public static float FrameTime => 1f / 60f;

        /// <summary>Unloads every scene and clears the loop's state.</summary>
        public static void Reset()
        {
            foreach (var s in scenes.ToList()) UnloadNow(s);
            coroutines.Clear();
            pendingDestroy.Clear();
            endOfFrame.Clear();
            QuitRequested = false;
            Array.Clear(MouseButtons);
        }

        /// <summary>Loads a scene at once (the Player's first scene).</summary>
        public static bool LoadNow(string name, bool additive)
        {
            if (!additive) foreach (var s in scenes.ToList()) UnloadNow(s);
            var scene = new SceneData { name = name };
            scenes.Add(scene);
            buildingScene = scene;
            bool built;
            try { built = SceneBuilder != null && SceneBuilder(name); }
            finally { buildingScene = null; }
            if (!built)
            {
                scenes.Remove(scene);
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return false;
            }
            scene.live = true;
            foreach (var go in scene.roots.ToList()) Activate(go);
            return true;
        }

        /// <summary>Keeps a GameObject out of every scene, as a prefab asset is.</summary>
        public static T AsPrefab<T>(T go) where T : Object
        {
            var g = go as GameObject ?? (go as Component).gameObject;
            g.transform.root.gameObject.sceneData?.roots.Remove(g.transform.root.gameObject);
            g.transform.root.gameObject.sceneData = null;
            return go;
        }

        /// <summary>Runs one frame: Start, Update, coroutines, then end-of-frame destroys and scene loads.</summary>
        public static void RunFrame()
        {
            time += FrameTime;
            var behaviours = LiveBehaviours().ToList();
            foreach (var b in behaviours)
            {
                if (b.enabledCalled && !b.started && !b.destroyed)
                {
                    b.started = true;
                    var result = Call(b, "Start");
                    if (result is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
                }
            }
            // Only Start and Update are called each frame; unlike Unity, this loop never calls
            // FixedUpdate or LateUpdate.
            foreach (var b in behaviours)
            {
                if (b.enabledCalled && b.started && !b.destroyed) Call(b, "Update");
            }
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.waitFor is Coroutine c && !c.done) continue;
                if (co.waitFor is AsyncOperation op && !op.isDone) continue;
                if (time < co.resumeAt) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            EndOfFrame();
        }

        /// <summary>Runs frames for the given virtual seconds.</summary>
        public static void RunSeconds(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001f));
            for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
        }

        public static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (var s in scenes.ToList())
                foreach (var root in s.roots.ToList())
                    foreach (var go in Walk(root)) yield return go;
        }

        public static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform t in go.transform)
                foreach (var g in Walk(t.gameObject)) yield return g;
        }

        private static IEnumerable<Behaviour> LiveBehaviours() =>
            AllSceneObjects().Where(g => g.activeInHierarchy && IsLive(g)).SelectMany(g => g.components.OfType<Behaviour>());

        internal static bool IsLive(GameObject go)
        {
            var root = go.transform.root.gameObject;
            return !go.destroyed && root.sceneData != null && root.sceneData.live;
        }

        internal static void AddRoot(GameObject go, SceneData scene)
        {
            go.sceneData = scene;
            scene?.roots.Add(go);
        }

        internal static void Activate(GameObject go)
        {
            if (IsLive(go) && go.activeInHierarchy) PropagateActive(go, true);
        }

        internal static void PropagateActive(GameObject go, bool active)
        {
            foreach (var c in go.components.ToList())
            {
                if (c is Behaviour b && !b.destroyed)
                {
                    if (active) Wake(b);
                    else Sleep(b);
                }
            }
            foreach (Transform t in go.transform)
                if (t.gameObject.activeSelfFlag) PropagateActive(t.gameObject, active);
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.m_Enabled && !b.enabledCalled && !b.destroyed && b.go.activeInHierarchy)
            {
                b.enabledCalled = true;
                Call(b, "OnEnable");
            }
        }

        private static void Sleep(Behaviour b)
        {
            foreach (var co in coroutines.Where(co => co.owner == b)) co.done = true;
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            Call(b, "OnDisable");
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (value) Wake(b);
            else if (b.enabledCalled)
            {
                b.enabledCalled = false;
                Call(b, "OnDisable");
            }
        }

        /// <summary>Runs a coroutine until its next yield and records what it waits for.</summary>
        internal static void Step(Coroutine co)
        {
            co.waitFor = null;
            co.resumeAt = 0;
            while (!co.done)
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    return;
                }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        co.resumeAt = time + w.seconds - 0.0001f;
                        return;
                    default:
                        co.waitFor = top.Current;
                        return;
                }
            }
        }

        private static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            var actions = endOfFrame.ToList();
            endOfFrame.Clear();
            foreach (var a in actions) a();
        }

        /// <summary>
        /// A Transform passed here destroys its whole GameObject, unlike Unity, which refuses to
        /// destroy a Transform and logs an error.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy && IsLive(go)) PropagateActive(go, false);
                foreach (var g in Walk(go).Reverse().ToList())
                {
                    foreach (var c in g.components.ToList()) DestroyComponent(c);
                    g.destroyed = true;
                }
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                else go.sceneData?.roots.Remove(go);
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                if (c is Behaviour b) Sleep(b);
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                foreach (var co in coroutines.Where(co => co.owner == b)) co.done = true;
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void UnloadNow(SceneData scene)
        {
            foreach (var root in scene.roots.ToList()) DestroyNow(root);
            scenes.Remove(scene);
        }

        /// <summary>Calls a life-cycle method (any access level) if the script declares it; exceptions are logged.</summary>
        internal static object Call(Behaviour b, string method)
        {
            var m = FindMethod(b.GetType(), method);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }
    }
}
