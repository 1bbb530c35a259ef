// Stand-in for the Unity engine (UnityEngine): objects, components, life cycle and coroutines; renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        internal bool dead;
        string nm;
        public virtual string name { get { return nm; } set { nm = value; } }
        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.dead; }
        // Unity's null: a destroyed object equals null and is false, while its fields stay readable.
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { bool la = Alive(a), lb = Alive(b); return la && lb ? ReferenceEquals(a, b) : la == lb; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, null, null); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            if (g != null) g.tr.root.go.kept = true;
        }
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return Engine.objects.Where(g => !g.dead && (includeInactive || g.activeInHierarchy))
                .SelectMany(g => new Object[] { g }.Concat(g.comps)).OfType<T>().Where(o => !o.dead).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool self = true, kept, asset;
        public string tag = "Untagged";
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool fresh)
        {
            this.name = name;
            if (!fresh) return;
            // Every new object gets a RectTransform, where Unity gives a plain Transform to
            // objects that are not UI.
            tr = new RectTransform { go = this };
            comps.Add(tr);
            Engine.objects.Add(this);
        }
        public Transform transform { get { return tr; } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && !asset && (tr.par == null || tr.par.go.activeInHierarchy); } }
        public void SetActive(bool value) { if (self == value) return; self = value; Engine.SyncTree(this); }
        public T GetComponent<T>() { foreach (var c in comps) if (c is T) return (T)(object)c; return default(T); }
        public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, includeInactive); return l.ToArray(); }
        void Collect<T>(List<T> l, bool all)
        {
            if (!all && !activeInHierarchy) return;
            l.AddRange(comps.OfType<T>());
            foreach (var k in tr.kids) k.go.Collect(l, all);
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            var c = (Component)Activator.CreateInstance(type);
            Engine.Attach(this, c);
            return c;
        }
        /// <summary>
        /// Matches only an exact name; Unity's Find also takes a path with '/' separators through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => !g.dead && g.name == name && g.activeInHierarchy); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.tr; } }
        /// <summary>
        /// Only the getter is overridden, so setting name on a component stores it on the component
        /// while reading still gives the game object's name; in Unity both reading and writing use
        /// the game object's name.
        /// </summary>
        public override string name { get { return go.name; } }
        public string tag { get { return go.tag; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
    }

    // Positions are world positions kept per object; a parent does not move its children.
    public class Transform : Component
    {
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform root { get { return par == null ? this : par.root; } }
        /// <summary>
        /// worldPositionStays is ignored; in Unity, passing false keeps the local position, so the
        /// world position moves to follow the new parent.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (par != null) par.kids.Remove(this);
            par = p;
            if (p != null) p.kids.Add(this);
            Engine.SyncTree(go);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public class Behaviour : Component
    {
        bool en = true;
        public bool enabled
        {
            get { return en; }
            set { if (en == value) return; en = value; var b = this as MonoBehaviour; if (b != null) Engine.Sync(b); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;
        internal Engine.Msgs msgs;
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.Msgs.Find(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.Run(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { Engine.Stop(c => c.owner == this && c.name == methodName); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { Engine.Stop(c => c.owner == this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class WaitForSeconds { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
    public sealed class WaitForEndOfFrame { }
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator e;
        internal bool done, eof;
        internal double until;
        internal Coroutine wait;
        internal int frame;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get { return Engine.frames; } }
    }
}
