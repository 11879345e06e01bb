// Stand-in for the Unity engine: the host's part (scenes by build index, the frame loop, messages found
// by name, prefabs, input and animator setup). The public members here are stand-in additions that a
// host uses in place of the Unity editor and player; they are not part of Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scene builders by build index, as Unity's Build Settings.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        /// <summary>Where Debug.Log lines and caught errors go.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;
        public static float time;

        internal static bool loading;
        internal static List<Object> pendingDestroy = new List<Object>();
        private static List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Empties the scene and the engine's state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects = new List<GameObject>();
            pendingDestroy.Clear();
            Physics2D.Clear();
            Input.held.Clear(); Input.down.Clear(); Input.axes.Clear();
            Time.timeScale = 1;
            time = 0;
            QuitRequested = false;
            Application.loadedLevel = -1;
        }

        /// <summary>Takes an object and its children out of the scene: a prefab for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go)) { g.inScene = false; objects.Remove(g); }
            return go;
        }

        public static void Hold(string name) { if (Input.held.Add(name)) Input.down.Add(name); }
        public static void Release(string name) { Input.held.Remove(name); }
        public static void Axis(string name, float value) { Input.axes[name] = value; }

        /// <summary>All the scene's objects, active or not, in the order they joined it.</summary>
        public static IEnumerable<GameObject> Objects() { return objects.ToList(); }

        /// <summary>The scene's objects that are active, in the order they joined it.</summary>
        internal static IEnumerable<GameObject> ActiveObjects() { return objects.Where(go => go.activeInHierarchy).ToList(); }

        public static string State(Animator a) { return a.state; }
        /// <summary>The names of the animator's bools that are true.</summary>
        public static string[] Bools(Animator a) { return a.bools.Where(b => b.Value).Select(b => b.Key).ToArray(); }

        /// <summary>Calls the behaviour's OnStateExit whenever the animator leaves that state.</summary>
        public static void AddBehaviour(Animator a, string state, StateMachineBehaviour b)
        {
            if (!a.behaviours.ContainsKey(state)) a.behaviours[state] = new List<StateMachineBehaviour>();
            a.behaviours[state].Add(b);
        }

        /// <summary>A transition taken after some seconds in a state.</summary>
        public static void AddTransition(Animator a, string from, string to, float after)
        {
            a.transitions.Add(new Animator.Transition { from = from, to = to, after = after });
        }

        /// <summary>A transition taken when a bool has the given value.</summary>
        public static void AddTransition(Animator a, string from, string to, string boolName, bool value)
        {
            a.transitions.Add(new Animator.Transition { from = from, to = to, boolName = boolName, value = value });
        }

        /// <summary>Runs frames for the given seconds of unscaled frame time, 50 frames a second.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 50);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>One frame: Start, FixedUpdate, physics, Update, animators, LateUpdate, then destroys.</summary>
        public static void Step()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.awoken && !mb.started && Live(mb)) { mb.started = true; Call(mb, "Start", null); }
            Dispatch("FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            Dispatch("Update");
            foreach (Animator a in ActiveObjects().SelectMany(go => go.components.OfType<Animator>()).ToList())
                if (Live(a)) a.Tick(Time.deltaTime);
            Dispatch("LateUpdate");
            List<Object> gone = pendingDestroy;
            pendingDestroy = new List<Object>();
            foreach (Object o in gone) DestroyNow(o);
            Input.down.Clear();
        }

        private static void Dispatch(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Live(mb)) Call(mb, message, null);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        private static bool Live(Component c)
        {
            return !c.removed && c.go.inScene && !c.go.destroyed && c.go.activeInHierarchy;
        }

        /// <summary>Sends a message to every behaviour of an active object in the scene.</summary>
        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (Live(mb)) Call(mb, message, arg);
        }

        /// <summary>Calls the method of that name declared on the most derived class; false if none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            Type type = mb.GetType();
            MethodInfo m;
            if (!methods.TryGetValue((type, name), out m))
            {
                for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg is IConvertible && !ps[0].ParameterType.IsInstanceOfType(arg) ? Convert.ChangeType(arg, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : arg };
            Guard(() => m.Invoke(mb, args), type.Name + "." + name);
            return true;
        }

        /// <summary>An exception thrown out of a message is printed and the frame goes on.</summary>
        internal static void Guard(Action a, string where)
        {
            try { a(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Output("error: " + inner.GetType().Name + ": " + inner.Message + " (in " + where + ")");
            }
        }

        internal static void AddObject(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (c is MonoBehaviour mb) Call(mb, "Awake", null);
        }

        /// <summary>Awake for the components of an object and its children that are active in the scene.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (!go.inScene || loading) return;
            foreach (GameObject g in Tree(go))
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToList()) Awake(c);
        }

        private static List<GameObject> Tree(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (Transform c in go.transform.children) list.AddRange(Tree(c.gameObject));
            return list;
        }

        private static bool Kept(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parentT)
                if (t.go.kept) return true;
            return false;
        }

        internal static void LoadLevel(int index)
        {
            foreach (GameObject go in objects.Where(g => !Kept(g))) go.destroyed = true;
            objects = objects.Where(g => !g.destroyed).ToList();
            Application.loadedLevel = index;
            int before = objects.Count;
            loading = true;
            try { Scenes[index](); }
            finally { loading = false; }
            foreach (GameObject go in objects.Skip(before).ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) Awake(c);
        }

        private static void DestroyNow(Object o)
        {
            if (o is Component c && !(o is Transform))
            {
                c.removed = true;
                c.go.components.Remove(c);
                return;
            }
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            foreach (GameObject g in Tree(go))
            {
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        /// <summary>Instantiate: copies an object with its children and points their references at the copy.</summary>
        internal static GameObject CloneObject(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            AwakeTree(copy);
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            Transform t = copy.transform, s = source.transform;
            t.position = s.position;
            t.rotation = s.rotation;
            t.localScale = s.localScale;
            map[source] = copy;
            map[s] = t;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component cc = c.CloneRaw();
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in s.children.ToList())
                CloneTree(child.gameObject, map).transform.SetParent(t);
            return copy;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    Object found;
                    if (v is Object o && map.TryGetValue(o, out found)) f.SetValue(c, found);
                    else if (v is Array a)
                    {
                        Array b = (Array)a.Clone();
                        for (int i = 0; i < b.Length; i++)
                            if (b.GetValue(i) is Object e && map.TryGetValue(e, out found)) b.SetValue(found, i);
                        f.SetValue(c, b);
                    }
                }
        }
    }
}
