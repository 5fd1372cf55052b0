// The player loop of the engine stand-in, and the small host API that the start and the tests use
// (src/ never calls it): register scenes under a name and a build index, start the first one, step
// the loop by game time, press and release keys, reset everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly Dictionary<string, (int index, Action build)> Scenes = new Dictionary<string, (int, Action)>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Object> Doomed = new List<Object>();
        private static int _frame;

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static string PendingLevel;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Every exception that a message or a coroutine threw (each is logged too).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>The game time of one frame; each frame runs one fixed step when it equals fixedDeltaTime.</summary>
        public static float FrameTime = 0.02f;

        public static IEnumerable<GameObject> RootObjects { get { return Roots.ToList(); } }

        public static void RegisterScene(string name, int buildIndex, Action build) { Scenes[name] = (buildIndex, build); }

        /// <summary>Destroys every object and clears all state; the save lives in persistentDataPath.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (var root in Roots.ToList())
                DestroyNow(root);
            Roots.Clear();
            Behaviours.Clear();
            Coroutines.Clear();
            Doomed.Clear();
            Exceptions.Clear();
            Scenes.Clear();
            Input.Held.Clear();
            Input.Down.Clear();
            Physics.Reset();
            PendingLevel = null;
            QuitRequested = false;
            Time.time = 0;
            _frame = 0;
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Unload();
        }

        /// <summary>Builds the first scene, as the player does at launch.</summary>
        public static void Start(string sceneName) { Scenes[sceneName].build(); }

        public static void PressKey(KeyCode key)
        {
            Input.Held.Add(key);
            Input.Down.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            Input.Held.Remove(key);
        }

        /// <summary>Runs frames for the given game time (at least one).</summary>
        public static void Run(float seconds)
        {
            var frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (var i = 0; i < frames && !QuitRequested; i++)
                Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            // FixedUpdate and the physics step run exactly once per frame, whatever FrameTime and
            // Time.fixedDeltaTime are. Unity instead runs zero or more fixed steps per frame from
            // the time it has accumulated.
            CallAll("FixedUpdate");
            Physics.Step(Time.fixedDeltaTime);
            CallAll("Update");
            ResumeCoroutines(false);
            CallAll("LateUpdate");
            // OnGUI is sent once per frame here. Unity calls it once for each GUI event, usually
            // several times a frame.
            CallAll("OnGUI");
            ResumeCoroutines(true);
            Input.Down.Clear();
            foreach (var obj in Doomed.ToList())
                DestroyNow(obj);
            Doomed.Clear();
            if (PendingLevel != null)
                LoadLevel();
            _frame++;
        }

        private static void LoadLevel()
        {
            var scene = Scenes[PendingLevel];
            PendingLevel = null;
            foreach (var root in Roots.ToList().Where(r => !r._keep))
                DestroyNow(root);
            scene.build();
            foreach (var behaviour in Live())
                Send(behaviour, "OnLevelWasLoaded", scene.index);
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            return Behaviours.ToList().Where(b => !b._destroyed && IsLive(b));
        }

        private static void CallAll(string message)
        {
            foreach (var behaviour in Live().Where(b => !b._started))
            {
                behaviour._started = true;
                Send(behaviour, "Start", null);
            }
            foreach (var behaviour in Live())
                Send(behaviour, message, null);
        }

        /// <summary>Calls a message on a behaviour if it declares it (privately, or on a base class).</summary>
        internal static object Send(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method;
            var key = (behaviour.GetType(), name);
            if (!Methods.TryGetValue(key, out method))
            {
                for (var t = behaviour.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                Methods[key] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
                return null;
            }
        }

        private static void Fail(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void Awaken(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null || behaviour._awoken)
                return;
            behaviour._awoken = true;
            Behaviours.Add(behaviour);
            Send(behaviour, "Awake", null);
            if (behaviour.enabled && !behaviour._destroyed)
                Send(behaviour, "OnEnable", null);
        }

        /// <summary>Sends Awake, OnEnable or OnDisable through a subtree whose active state changed.</summary>
        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            var now = go.activeInHierarchy;
            if (now == wasActive)
                return;
            foreach (var node in go.Descendants(!now).Where(n => now || n._activeSelf && Ancestry(n, go)).ToList())
            {
                foreach (var component in node._components.ToList())
                {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour == null)
                        continue;
                    if (!now)
                    {
                        if (behaviour._awoken && behaviour.enabled)
                            Send(behaviour, "OnDisable", null);
                        StopCoroutines(behaviour);
                    }
                    else if (!behaviour._awoken)
                        Awaken(behaviour);
                    else if (behaviour.enabled)
                        Send(behaviour, "OnEnable", null);
                }
            }
        }

        private static bool Ancestry(GameObject node, GameObject top)
        {
            for (var t = node.transform; t.gameObject != top; t = t.parent)
                if (!t.gameObject._activeSelf)
                    return false;
            return true;
        }

        internal static void DestroyLater(Object obj)
        {
            if (!Doomed.Contains(obj))
                Doomed.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
                return;
            var go = obj as GameObject;
            var components = go != null ? go.Descendants(true).SelectMany(n => n._components).ToList() : new List<Component> { (Component)obj };
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b._awoken))
            {
                if (IsLive(behaviour))
                    Send(behaviour, "OnDisable", null);
                Send(behaviour, "OnDestroy", null);
            }
            if (go != null)
            {
                foreach (var node in go.Descendants(true).ToList())
                    node._destroyed = true;
                if (go.transform.parent != null)
                    go.transform.parent._children.Remove(go.transform);
                Roots.Remove(go);
            }
            else
                ((Component)obj).gameObject._components.Remove((Component)obj);
            foreach (var component in components)
                component._destroyed = true;
            Behaviours.RemoveAll(b => b._destroyed);
            Coroutines.RemoveAll(c => c._owner._destroyed);
        }

        private static bool IsLive(MonoBehaviour behaviour) { return behaviour.enabled && behaviour.gameObject.activeInHierarchy; }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { _owner = owner };
            coroutine._stack.Push(routine);
            Coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { Coroutines.RemoveAll(c => c._owner == (object)owner); }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var coroutine in Coroutines.ToList())
            {
                var wait = coroutine._wait;
                // Only a null, WaitForSeconds or WaitForEndOfFrame wait can ever become ready
                // here. A coroutine that yields a Coroutine therefore never resumes, unlike Unity,
                // where it resumes once that coroutine has finished.
                bool ready = endOfFrame
                    ? wait is WaitForEndOfFrame && coroutine._resumeFrame <= _frame
                    : wait is WaitForSeconds ? Time.time >= coroutine._resumeTime - 1e-4f : wait == null && coroutine._resumeFrame <= _frame;
                if (ready && Coroutines.Contains(coroutine))
                    Advance(coroutine);
            }
        }

        private static void Advance(Coroutine coroutine)
        {
            try
            {
                while (coroutine._stack.Count > 0)
                {
                    var top = coroutine._stack.Peek();
                    if (!top.MoveNext())
                    {
                        coroutine._stack.Pop();
                        continue;
                    }
                    var nested = top.Current as IEnumerator;
                    if (nested != null)
                    {
                        coroutine._stack.Push(nested);
                        continue;
                    }
                    coroutine._wait = top.Current;
                    coroutine._resumeFrame = _frame + 1;
                    var seconds = top.Current as WaitForSeconds;
                    if (seconds != null)
                        coroutine._resumeTime = Time.time + seconds._seconds;
                    if (top.Current is WaitForEndOfFrame)
                        coroutine._resumeFrame = _frame;
                    return;
                }
            }
            catch (Exception e)
            {
                Fail(e);
            }
            Coroutines.Remove(coroutine);
        }
    }
}
