// Stand-in for Unity's player loop and scene: a plain engine that lets the game's scripts run on
// Mono. No rendering, physics or sound output. Engine is the stand-in's own host API: the start
// program and the tests build a scene in code, then Load, Step and Run it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Runs a fixed-step player loop over the game objects registered with it. Load wakes the
        /// active scene, and each Step advances a 0.05 s clock and calls Start, FixedUpdate,
        /// Update, due invokes, coroutines and LateUpdate, then carries out the destroys queued
        /// during the frame. Lifecycle messages are found by reflection and cached by type, name
        /// and parameter count, and exceptions from them go through Guard and Report. Activation,
        /// deactivation and destruction walk the transform tree to send OnEnable, OnDisable and
        /// OnDestroy. Reset clears the shared static lists, clocks and flags between runs.
        /// </summary>
        const double Epsilon = 1e-6;
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly List<GameObject> s_All = new List<GameObject>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> s_DelayedDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        internal static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
        internal static double s_Time;
        internal static int s_Frame;
        static bool s_Loaded;
        static string s_PlayerPrefsFile;

        // Game seconds per Step; Time.deltaTime.
        internal const float FrameTime = 0.05f;

        // When true, exceptions from game callbacks are rethrown instead of logged.
        public static bool ThrowOnError { get; set; }

        // Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }
        internal static bool IsLoaded { get { return s_Loaded; } }

        public static string PlayerPrefsFile
        {
            get
            {
                if (!string.IsNullOrEmpty(s_PlayerPrefsFile))
                    return s_PlayerPrefsFile;
                string env = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(env) ? "playerprefs.txt" : env;
            }
            set { s_PlayerPrefsFile = value; }
        }

        // Every live scene object, active or not, in creation order (prefabs excluded).
        public static IEnumerable<GameObject> Objects
        {
            get
            {
                foreach (GameObject go in s_All.ToArray())
                {
                    if (!go.m_Destroyed && !go.IsAsset)
                        yield return go;
                }
            }
        }

        // Marks a host-built object (and so its children) as a prefab asset.
        public static GameObject MarkPrefab(GameObject go)
        {
            go.m_Prefab = true;
            return go;
        }

        public static void PressKey(KeyCode key) { s_KeysUp.Add(key); }

        public static void Reset()
        {
            foreach (GameObject go in s_All)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                    c.m_Destroyed = true;
            }
            s_All.Clear();
            s_PendingDestroy.Clear();
            s_DelayedDestroy.Clear();
            s_Coroutines.ForEach(c => c.m_Done = true);
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_KeysUp.Clear();
            s_Time = 0;
            s_Frame = 0;
            s_Loaded = false;
            QuitRequested = false;
            PlayerPrefs.DropCache();
            TapsellSDK.Tapsell.ResetState();
        }

        // Awake (and OnEnable) on every active scene object, in creation order; the scene runs from now on.
        public static void Load()
        {
            s_Loaded = true;
            foreach (GameObject go in Objects)
            {
                if (!go.m_Destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.m_Components.ToArray())
                        Wake(c);
                }
            }
        }

        // One frame.
        public static void Step()
        {
            if (!s_Loaded)
                Load();
            s_Frame++;
            s_Time += FrameTime;
            List<Component> comps = new List<Component>();
            foreach (GameObject go in Objects)
                comps.AddRange(go.m_Components);
            foreach (Component c in comps)
            {
                if (!c.m_Started && c.m_Awoken && c.m_AwakeFrame < s_Frame && Running(c))
                {
                    c.m_Started = true;
                    Call(c, "Start");
                }
            }
            foreach (Component c in comps)
            {
                // FixedUpdate runs once per Step, just before Update, on the same fixed 0.05 s
                // clock. Unity instead runs it zero or more times per frame on its own fixed
                // timestep.
                if (c.m_Started && Running(c) && Bind(c).m_FixedUpdate != null)
                    Guard(c.m_FixedUpdate);
            }
            foreach (Component c in comps)
            {
                if (c.m_Started && Running(c) && Bind(c).m_Update != null)
                    Guard(c.m_Update);
            }
            RunInvokes();
            RunCoroutines();
            foreach (Component c in comps)
            {
                if (c.m_Started && Running(c) && Bind(c).m_LateUpdate != null)
                    Guard(c.m_LateUpdate);
            }
            for (int i = 0; i < s_DelayedDestroy.Count; i++)
            {
                if (s_DelayedDestroy[i].Value <= s_Time + Epsilon)
                {
                    s_PendingDestroy.Add(s_DelayedDestroy[i].Key);
                    s_DelayedDestroy.RemoveAt(i--);
                }
            }
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
            s_KeysUp.Clear();
        }

        // Steps until that much game time has passed (at least one step).
        public static void Run(float seconds)
        {
            double end = s_Time + seconds;
            do
            {
                Step();
            }
            while (s_Time < end - Epsilon);
        }

        public static void Pause(bool paused)
        {
            foreach (GameObject go in Objects)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MethodInfo m = FindMethod(c.GetType(), "OnApplicationPause", 1);
                    if (m != null && !c.m_Destroyed)
                        Guard(() => m.Invoke(c, new object[] { paused }));
                }
            }
        }

        public static void Quit()
        {
            foreach (GameObject go in Objects)
            {
                foreach (Component c in go.m_Components.ToArray())
                    Call(c, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        internal static void Register(GameObject go) { s_All.Add(go); }

        static bool Running(Component c)
        {
            return !c.m_Destroyed && c.m_GameObject.activeInHierarchy && !c.m_GameObject.IsAsset;
        }

        static Component Bind(Component c)
        {
            if (!c.m_Bound)
            {
                c.m_Bound = true;
                c.m_Update = MakeAction(c, "Update");
                c.m_FixedUpdate = MakeAction(c, "FixedUpdate");
                c.m_LateUpdate = MakeAction(c, "LateUpdate");
            }
            return c;
        }

        static Action MakeAction(Component c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message, 0);
            if (m == null)
                return null;
            if (m.ReturnType == typeof(void))
                return (Action)Delegate.CreateDelegate(typeof(Action), c, m);
            return () => m.Invoke(c, null);
        }

        // A method by name on the type or its bases (any access level), with that many parameters.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.AssemblyQualifiedName + "/" + name + "/" + parameterCount;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Component)
                && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Methods[key] = found;
            return found;
        }

        // A lifecycle message; an IEnumerator Start (or other message) runs as a coroutine.
        static void Call(Component c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message, 0);
            if (m == null || c.m_Destroyed)
                return;
            Guard(() =>
            {
                IEnumerator routine = m.Invoke(c, null) as IEnumerator;
                if (routine != null && c is MonoBehaviour)
                    StartCoroutine((MonoBehaviour)c, routine);
            });
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            // With ThrowOnError set, the exception escapes Step; otherwise only its type, message
            // and first stack-trace line are logged. Unity never rethrows here and logs the full
            // trace.
            if (ThrowOnError)
                ExceptionDispatchInfo.Capture(e).Throw();
            string trace = e.StackTrace ?? "";
            int newline = trace.IndexOf('\n');
            string first = (newline >= 0 ? trace.Substring(0, newline) : trace).Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + (first.Length > 0 ? "\n  " + first : ""));
        }

        // Awake once, then OnEnable; only while the scene runs and the object is active.
        internal static void Wake(Component c)
        {
            GameObject go = c.m_GameObject;
            if (!s_Loaded || c.m_Destroyed || go.IsAsset || !go.activeInHierarchy)
                return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                c.m_AwakeFrame = s_Frame;
                Call(c, "Awake");
            }
            if (!c.m_Destroyed && !c.m_EnableCalled && go.activeInHierarchy)
            {
                c.m_EnableCalled = true;
                Call(c, "OnEnable");
            }
        }

        static void Disable(Component c)
        {
            if (c.m_EnableCalled)
            {
                c.m_EnableCalled = false;
                Call(c, "OnDisable");
            }
        }

        // Called after activeSelf or the parent changed: runs the activation or deactivation messages.
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (!s_Loaded || go.m_Destroyed || go.IsAsset || go.activeInHierarchy == wasActive)
                return;
            if (wasActive)
                Deactivate(go);
            else
                Activate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.m_ActiveSelf)
                return;
            foreach (Component c in go.m_Components.ToArray())
                Wake(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                Activate(child.m_GameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour)
                    StopCoroutines((MonoBehaviour)c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                    Deactivate(child.m_GameObject);
            }
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            if (Object.IsNull(obj))
                return;
            if (delay > 0f)
                s_DelayedDestroy.Add(new KeyValuePair<Object, double>(obj, s_Time + delay));
            else if (!s_PendingDestroy.Exists(o => ReferenceEquals(o, obj)))
                s_PendingDestroy.Add(obj);
        }

        static void DestroyNow(Object o)
        {
            if (o.m_Destroyed)
                return;
            GameObject go = o as GameObject;
            Component c = o as Component;
            if (go != null)
            {
                DestroyTree(go);
                go.m_Transform.SetParentInternal(null);
            }
            else if (c is Transform)
                Debug.LogError("Destroying the Transform of '" + c.name + "' is not allowed; destroy the GameObject instead.");
            else if (c != null)
            {
                Disable(c);
                if (c.m_Awoken)
                    Call(c, "OnDestroy");
                Forget(c);
                c.m_GameObject.m_Components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else
                o.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            if (go.m_Destroyed)
                return;
            foreach (Component c in go.m_Components.ToArray())
                Disable(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                DestroyTree(child.m_GameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Awoken && !c.m_Destroyed)
                    Call(c, "OnDestroy");
                Forget(c);
            }
            go.m_Destroyed = true;
            s_All.RemoveAll(x => ReferenceEquals(x, go));
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb);
                CancelInvokes(mb, null);
            }
        }

        // Calls the named method (public or private) on every script of the object.
        internal static void SendMessage(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed)
                    continue;
                MethodInfo m = FindMethod(c.GetType(), methodName, 1);
                if (m != null && value != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    m = null;
                m = m ?? FindMethod(c.GetType(), methodName, 0);
                if (m == null)
                    continue;
                received = true;
                object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
                Guard(() => m.Invoke(c, args));
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
