// Stand-in for the Unity engine: objects, game objects, components and transforms, written from the
// game's calls. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsDead { get { return destroyed; } }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDead; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// The copy keeps the source's name, while Unity appends (Clone) to it.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Engine.CloneObject(source, position, rotation);
            if (original is GameObject) return (T)(Object)copy;
            int index = source.components.IndexOf((Component)(Object)original);
            return (T)(Object)copy.components[index];
        }

        public static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null)) Engine.pendingDestroy.Add(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.ActiveObjects())
                foreach (Component c in go.components)
                    if (c is T t && !c.removed) return t;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept, active = true;
        private readonly Transform ownTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.go = this;
            components.Add(ownTransform);
            Engine.AddObject(this);
        }

        public Transform transform { get { return ownTransform; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (ownTransform.parentT == null || ownTransform.parentT.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.go = this;
            components.Add(c);
            if (inScene && activeInHierarchy && !Engine.loading) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.removed) return t;
            return default(T);
        }

        public bool CompareTag(string t) { return tag == t; }

        public void SendMessage(string method, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(mb, method, value);
            if (!received) Engine.Output("error: SendMessage " + method + " has no receiver on " + name);
        }

        /// <summary>
        /// Matches a whole name among active objects; Unity also accepts a path such as
        /// parent/child.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.ActiveObjects().FirstOrDefault(go => go.tag == tag);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.ActiveObjects().Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, removed;

        public override string name { get { return go.name; } set { go.name = value; } }
        internal override bool IsDead { get { return removed || go.IsDead; } }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public bool CompareTag(string t) { return go.tag == t; }

        internal Component CloneRaw()
        {
            Component c = (Component)MemberwiseClone();
            c.awoken = c.started = c.removed = false;
            c.OnCloned();
            return c;
        }

        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        private Vector3 pos;
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        private Vector3 scale = new Vector3(1, 1, 1);

        public Quaternion rotation = Quaternion.identity;

        /// <summary>Children's offsets scale with their parent, so flipping x mirrors them.</summary>
        public Vector3 localScale
        {
            get { return scale; }
            set
            {
                float fx = scale.x == 0 ? 1 : value.x / scale.x, fy = scale.y == 0 ? 1 : value.y / scale.y;
                scale = value;
                foreach (Transform c in children)
                {
                    Vector3 d = c.pos - pos;
                    c.position = pos + new Vector3(d.x * fx, d.y * fy, d.z);
                }
            }
        }

        public Vector3 position
        {
            get { return pos; }
            set { Shift(value - pos); }
        }

        private void Shift(Vector3 d)
        {
            pos = pos + d;
            foreach (Transform c in children) c.Shift(d);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }

        public void SetParent(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
        }

        /// <summary>
        /// Only the z angle is applied, as a turn about the forward axis; Unity applies all three
        /// Euler angles.
        /// </summary>
        public void Rotate(Vector3 e)
        {
            rotation = rotation * Quaternion.AngleAxis(e.z, Vector3.forward);
        }
    }
}
