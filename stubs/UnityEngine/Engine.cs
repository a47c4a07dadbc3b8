// Stand-in for the Unity engine: the player loop that the host drives, in game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the program's objects in fixed steps of game time that the host advances with Run or
    /// Frame, calling Unity's message methods by reflection. Each frame sends exactly one
    /// FixedUpdate to every running, started behaviour, where Unity runs as many as the fixed time
    /// step needs, then one Update, then due invokes, coroutines, OnGUI, timed destroys and a
    /// requested scene load. No LateUpdate is ever sent, unlike Unity.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static TextWriter Out = Console.Out;
        public static bool Quit;
        public static string SceneName;
        internal static int frame;
        internal static bool building;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOperation;

        internal class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public double until;
            public int frame;
            public bool done;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        // Everything back to a new start: no objects, no scenes, time 0, empty settings.
        public static void Reset()
        {
            objects.ToList().ForEach(o => DestroyNow(o));
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            pendingScene = null;
            pendingOperation = null;
            SceneName = null;
            Quit = false;
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.prefs.Clear();
            Random.Reseed();
            Cursor.texture = null;
            Screen.Reset();
        }

        // A prefab: an object in no scene, which gets no messages.
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in Tree(go))
            {
                o.inScene = false;
                objects.Remove(o);
            }
            return go;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0 && !Quit; n--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour b in live)
            {
                if (Running(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            live.ForEach(b => Update(b, "FixedUpdate"));
            Physics2D.Simulate();
            live.ForEach(b => Update(b, "Update"));
            Animator.UpdateAll(Live<Animator>());
            foreach (Invocation i in invokes.ToList())
            {
                if (invokes.Contains(i) && Time.time >= i.due - 1e-4)
                {
                    if (i.repeat > 0)
                    {
                        i.due += i.repeat;
                    }
                    else
                    {
                        invokes.Remove(i);
                    }
                    Call(i.owner, Method(i.owner.GetType(), i.method), null);
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (!r.done && r.frame != frame && Ready(r))
                {
                    Advance(r);
                }
            }
            routines.RemoveAll(r => r.done || r.owner.destroyed);
            GUI.drawn.Clear();
            live.ForEach(b => Update(b, "OnGUI"));
            foreach (KeyValuePair<GameObject, double> d in destroys.ToList())
            {
                if (Time.time >= d.Value - 1e-4)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        public static void LoadNow(string name)
        {
            // A name that was never registered leaves index at -1, so scenes[index] throws below;
            // only RequestLoad checks the name first and logs Unity's error instead.
            int index = scenes.FindIndex(s => s.Key == name);
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
            {
                DestroyNow(o);
            }
            int first = objects.Count;
            building = true;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building = false;
            }
            SceneName = name;
            foreach (GameObject o in objects.Skip(first).Where(o => o.activeInHierarchy).ToList())
            {
                Activate(o, true);
            }
            foreach (MonoBehaviour b in Live())
            {
                Send(b, "OnLevelWasLoaded", index);
            }
            if (pendingOperation != null)
            {
                pendingOperation.isDone = true;
                pendingOperation = null;
            }
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            name = Path.GetFileNameWithoutExtension(name);
            if (!scenes.Any(s => s.Key == name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return new AsyncOperation();
            }
            pendingScene = name;
            return pendingOperation = new AsyncOperation();
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children.ToList())
            {
                foreach (GameObject o in Tree(c.gameObject))
                {
                    yield return o;
                }
            }
        }

        static List<MonoBehaviour> Live()
        {
            return Live<MonoBehaviour>();
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static bool Running(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.awoken && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        static void Update(MonoBehaviour b, string message)
        {
            if (Running(b) && b.started)
            {
                Send(b, message);
            }
        }

        // Awake once and OnEnable, for an object that became active in the scene; a new object's
        // components that an Awake already added and woke are not woken again.
        internal static void Activate(GameObject go, bool fresh = false)
        {
            go.components.Where(c => !fresh || !((c as MonoBehaviour)?.awoken ?? true)).ToList().ForEach(c => Wake(c));
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy)
            {
                Send(b, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
            {
                if (b.enabled && b.awoken)
                {
                    Send(b, "OnDisable");
                }
                b.StopAllCoroutines();
                b.CancelInvoke();
            }
        }

        internal static void Destroy(GameObject go, float t)
        {
            destroys.Add(new KeyValuePair<GameObject, double>(go, Time.time + t));
        }

        /// <summary>
        /// Destruction sends OnDisable to active behaviours but never sends OnDestroy, unlike
        /// Unity.
        /// </summary>
        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (GameObject o in Tree(go).ToList())
            {
                if (o.activeInHierarchy && o.inScene)
                {
                    Deactivate(o);
                }
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
            if (go.transform.parentT != null)
            {
                go.transform.parentT.children.Remove(go.transform);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                methods[key] = m;
            }
            return m;
        }

        public static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m != null && !(c is MonoBehaviour && c.destroyed))
            {
                Call(c, m, m.GetParameters().Length == 0 ? null : args);
            }
        }

        public static void Send(GameObject go, string message, params object[] args)
        {
            go.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, args));
        }

        public static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + m.DeclaringType.Name + "." + m.Name);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            // This Coroutine is no YieldInstruction, so a routine that yields it resumes on the
            // next frame, where Unity waits for the started coroutine to finish.
            return new Coroutine();
        }

        static bool Ready(Routine r)
        {
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
            {
                return false;
            }
            WaitForSeconds seconds = r.wait as WaitForSeconds;
            if (seconds != null)
            {
                return Time.time >= r.until - 1e-4;
            }
            YieldInstruction y = r.wait as YieldInstruction;
            return y == null || !y.keepWaiting;
        }

        static void Advance(Routine r)
        {
            r.frame = frame;
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + r.owner.GetType().Name);
                    r.done = true;
                    return;
                }
                if (!moved)
                {
                    r.stack.Pop();
                    r.done = r.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    r.stack.Push((IEnumerator)top.Current);
                    continue;
                }
                r.wait = top.Current;
                WaitForSeconds seconds = r.wait as WaitForSeconds;
                r.until = Time.time + (seconds == null ? 0 : seconds.seconds);
                return;
            }
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = (original as GameObject) ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = Copy(source, map);
            building = wasBuilding;
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.transform.position = source.transform.position;
            if (!building)
            {
                Tree(copy).Where(o => o.activeInHierarchy).ToList().ForEach(o => Activate(o, true));
            }
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.local = source.transform.local;
            copy.transform.scale = source.transform.scale;
            copy.transform.euler = source.transform.euler;
            foreach (Component c in source.components.Skip(1))
            {
                Component d = copy.AddComponent(c.GetType());
                if (c is Behaviour)
                {
                    ((Behaviour)d).enabledF = ((Behaviour)c).enabledF;
                }
                map[c] = d;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject c = Copy(child.gameObject, map);
                c.name = child.name;
                c.transform.parentT = copy.transform;
                copy.transform.children.Add(c.transform);
            }
            return copy;
        }

        // Copies what Unity serializes, public and [SerializeField] fields, pointing references
        // inside the copy at the copies.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Public fields marked NonSerialized are copied too, and Lists and other
                    // non-Object instances are shared by reference, whereas Unity skips the former
                    // and gives the copy its own Lists and serializable-class instances.
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        f.SetValue(to, Map(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o is object && map.ContainsKey(o))
            {
                return map[o];
            }
            Array a = value as Array;
            if (a != null)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++)
                {
                    b.SetValue(Map(a.GetValue(i), map), i);
                }
                return b;
            }
            return value;
        }
    }
}
