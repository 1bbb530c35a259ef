// Stand-in for the Unity engine (UnityEngine): the host's side (scenes, player loop, copies, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here lasts a fixed 1/30 second of simulated time, and Time.deltaTime is that
        /// times Time.timeScale, whereas Unity measures each frame's real duration.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behs = new List<MonoBehaviour>();
        internal static List<Collider> colliders = new List<Collider>();
        internal static HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();
        internal static double now;
        internal static int frames;
        static List<Coroutine> cos = new List<Coroutine>();
        static List<Object> doomed = new List<Object>();
        static List<MonoBehaviour> built;
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        public static bool QuitRequested { get; internal set; }
        public static string SceneName { get; private set; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void Reset()
        {
            foreach (var g in objects) { g.dead = true; foreach (var c in g.comps) c.dead = true; }
            objects.Clear(); behs.Clear(); colliders.Clear(); cos.Clear(); doomed.Clear(); touching.Clear();
            keysNext.Clear(); keysNow.Clear();
            DG.Tweening.DOTween.Clear();
            built = null; pending = null; SceneName = null; QuitRequested = false;
            now = 0; frames = 0; Time.timeScale = 1; Time.deltaTime = 0; AudioListener.volume = 1;
            PlayerPrefs.Load();
        }

        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            pending = null;
            foreach (var g in objects.ToArray()) if (!g.dead && g.tr.par == null && !g.kept) Kill(g);
            Prune();
            SceneName = name;
            var list = built = new List<MonoBehaviour>();
            try { build(); } finally { built = null; }
            foreach (var b in list) Sync(b);
        }

        internal static void Request(string name) { pending = name; }

        public static GameObject MakePrefab(GameObject go)
        {
            if (go.tr.par != null) { go.tr.par.kids.Remove(go.tr); go.tr.par = null; }
            Mark(go);
            objects.RemoveAll(g => g.asset);
            behs.RemoveAll(b => b.go.asset);
            colliders.RemoveAll(c => c.go.asset);
            return go;
        }
        static void Mark(GameObject g) { g.asset = true; foreach (var k in g.tr.kids) Mark(k.go); }

        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        public static void Tick(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / (double)FrameTime - 1e-4);
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            frames++;
            float dt = FrameTime * Time.timeScale;
            now += dt;
            Time.deltaTime = dt;
            keysNow = keysNext; keysNext = new HashSet<KeyCode>();
            foreach (var b in behs.ToArray()) if (b.on && !b.started && !b.dead) { b.started = true; Send(b, b.msgs.start); }
            foreach (var b in behs.ToArray()) if (b.on && b.started && !b.dead) Send(b, b.msgs.update);
            foreach (var c in cos.ToArray()) if (!c.done && !c.eof && c.frame < frames && (c.wait != null ? c.wait.done : now >= c.until - 1e-6)) Step(c);
            DG.Tweening.DOTween.Step(dt);
            foreach (var c in cos.Where(c => c.eof && !c.done).ToArray()) { c.eof = false; Step(c); }
            // Triggers are checked once per frame after Update, coroutines and tweens, whereas
            // Unity runs physics and its trigger messages in the fixed-step loop before Update.
            Contacts();
            var d = doomed.ToArray(); doomed.Clear();
            foreach (var o in d) Kill(o);
            cos.RemoveAll(c => c.done);
            Prune();
            keysNow = new HashSet<KeyCode>();
            if (pending != null) LoadScene(pending);
        }

        static void Prune()
        {
            objects.RemoveAll(g => g.dead);
            behs.RemoveAll(b => b.dead);
            colliders.RemoveAll(c => c.dead);
        }

        // ---- life cycle ----
        internal sealed class Msgs
        {
            /// <summary>
            /// Only these seven messages are ever looked up, so LateUpdate, FixedUpdate,
            /// OnTriggerStay, OnTriggerExit and the rest are never called here, unlike Unity.
            /// </summary>
            internal MethodInfo awake, enable, start, update, disable, destroy, trigger;
            static Dictionary<Type, Msgs> cache = new Dictionary<Type, Msgs>();
            internal static Msgs For(Type t)
            {
                Msgs m;
                if (!cache.TryGetValue(t, out m))
                    cache[t] = m = new Msgs
                    {
                        awake = Find(t, "Awake", 0), enable = Find(t, "OnEnable", 0), start = Find(t, "Start", 0), update = Find(t, "Update", 0),
                        disable = Find(t, "OnDisable", 0), destroy = Find(t, "OnDestroy", 0), trigger = Find(t, "OnTriggerEnter", 1)
                    };
                return m;
            }
            internal static MethodInfo Find(Type t, string n, int argc)
            {
                for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == n && m.GetParameters().Length == argc) return m;
                return null;
            }
        }

        internal static void Report(Exception x) { Console.Error.WriteLine("Exception: " + x); }

        static void Send(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            if (m == null) return;
            // Any message returning IEnumerator is run as a coroutine here, Awake and Update
            // included, whereas Unity accepts this only for messages such as Start and the
            // collision and trigger ones.
            try { var e = m.Invoke(b, args) as IEnumerator; if (e != null) b.StartCoroutine(e); }
            catch (TargetInvocationException x) { Report(x.InnerException); }
        }

        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.comps.Add(c);
            if (c is Collider) colliders.Add((Collider)c);
            var b = c as MonoBehaviour;
            if (b == null) return;
            b.msgs = Msgs.For(b.GetType());
            behs.Add(b);
            if (built != null) built.Add(b); else Sync(b);
        }

        // Brings one behaviour's Awake/OnEnable/OnDisable state in line with its object's state.
        internal static void Sync(MonoBehaviour b)
        {
            if (built != null || b.dead || b.go.asset) return;
            bool act = b.go.activeInHierarchy;
            if (act && !b.awoken) { b.awoken = true; Send(b, b.msgs.awake); act = b.go.activeInHierarchy; }
            bool on = act && b.enabled && !b.dead;
            if (on != b.on) { b.on = on; Send(b, on ? b.msgs.enable : b.msgs.disable); }
            if (!act) Stop(c => c.owner == b);
        }

        internal static void SyncTree(GameObject g)
        {
            if (built != null || g.asset) return;
            foreach (var c in g.comps.ToArray()) { var b = c as MonoBehaviour; if (b != null) Sync(b); }
            foreach (var k in g.tr.kids.ToArray()) SyncTree(k.go);
        }

        // ---- coroutines ----
        internal static Coroutine Run(MonoBehaviour b, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, e = e, name = name };
            cos.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(Func<Coroutine, bool> which) { foreach (var c in cos) if (which(c)) c.done = true; }

        static void Step(Coroutine c)
        {
            c.frame = frames; c.wait = null; c.until = 0;
            bool more;
            try { more = c.e.MoveNext(); }
            catch (Exception x) { Report(x); more = false; }
            if (c.done) return;
            if (!more) { c.done = true; return; }
            object y = c.e.Current;
            if (y is WaitForSeconds) c.until = now + ((WaitForSeconds)y).s;
            else if (y is WaitForEndOfFrame) c.eof = true;
            else if (y is Coroutine) c.wait = (Coroutine)y;
            else if (y is IEnumerator) c.wait = Run(c.owner, (IEnumerator)y, null);
        }

        // ---- triggers: 2D boxes from position, localScale and the collider's size ----
        static void Contacts()
        {
            // Any two enabled colliders on active objects can fire here, with no Rigidbody or
            // trigger flag needed, whereas Unity sends trigger messages only when one collider is
            // a trigger and one side has a Rigidbody.
            var live = colliders.Where(c => !c.dead && c.enabled && c.go.activeInHierarchy).ToList();
            var next = new HashSet<Tuple<Collider, Collider>>();
            var enter = new List<Tuple<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    var p = Tuple.Create(live[i], live[j]);
                    if (!Overlap(p.Item1, p.Item2)) continue;
                    next.Add(p);
                    if (!touching.Contains(p)) enter.Add(p);
                }
            touching = next;
            foreach (var p in enter) { Trigger(p.Item1.go, p.Item2); Trigger(p.Item2.go, p.Item1); }
        }
        /// <summary>
        /// Axis-aligned boxes are compared in x and y only, so z and rotation play no part, unlike
        /// Unity's collider shapes.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, ha = a.Half(), hb = b.Half();
            return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
        }
        static void Trigger(GameObject g, Collider other)
        {
            if (g.dead) return;
            foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray()) if (!b.dead) Send(b, b.msgs.trigger, other);
        }

        // ---- destroy ----
        internal static void Destroy(Object o) { if (Object.Alive(o) && !doomed.Contains(o)) doomed.Add(o); }

        /// <summary>
        /// A Transform reaches the last branch and is only flagged dead while its object stays,
        /// whereas Unity refuses to destroy a Transform and logs an error.
        /// </summary>
        static void Kill(Object o)
        {
            if (!Object.Alive(o)) return;
            var g = o as GameObject;
            var c = o as Component;
            if (g != null)
            {
                KillTree(g);
                if (g.tr.par != null) g.tr.par.kids.Remove(g.tr);
            }
            else if (c != null && !(c is Transform)) { KillComp(c); c.go.comps.Remove(c); }
            else o.dead = true;
        }
        static void KillTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) KillComp(c);
            g.dead = true;
            foreach (var k in g.tr.kids.ToArray()) KillTree(k.go);
        }
        static void KillComp(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null && !b.go.asset)
            {
                if (b.on) { b.on = false; Send(b, b.msgs.disable); }
                if (b.awoken) Send(b, b.msgs.destroy);
                Stop(x => x.owner == b);
            }
            c.dead = true;
        }

        // ---- Instantiate: deep copy; references into the copied hierarchy point at the copy ----
        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            var src = original as GameObject ?? (original as Component)?.go;
            if (src == null) { var o = original.Copy(); o.dead = false; return o; }
            var map = new Dictionary<Object, Object>();
            var gos = new List<GameObject>();
            var root = Copy(src, map, gos);
            root.name = src.name + "(Clone)";
            foreach (var k in map.Values.OfType<Component>().ToArray())
                foreach (var f in Fields(k.GetType()))
                {
                    var v = f.GetValue(k);
                    var r = Remap(v, map, 0);
                    if (!ReferenceEquals(v, r)) f.SetValue(k, r);
                }
            foreach (var g in gos)
            {
                objects.Add(g);
                foreach (var c in g.comps)
                {
                    if (c is Collider) colliders.Add((Collider)c);
                    var b = c as MonoBehaviour;
                    if (b != null) { behs.Add(b); if (built != null) built.Add(b); }
                }
            }
            if (parent != null) { root.tr.par = parent; parent.kids.Add(root.tr); }
            if (pos.HasValue) root.tr.position = pos.Value;
            if (rot.HasValue) root.tr.rotation = rot.Value;
            SyncTree(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map, List<GameObject> gos)
        {
            var g = new GameObject(s.name, false) { tag = s.tag, self = s.self };
            map[s] = g;
            gos.Add(g);
            foreach (var c in s.comps)
            {
                var k = (Component)c.Copy();
                k.go = g; k.dead = false;
                g.comps.Add(k);
                map[c] = k;
                var t = k as Transform;
                if (t != null) { g.tr = t; t.par = null; t.kids = new List<Transform>(); }
                var b = k as MonoBehaviour;
                if (b != null) b.awoken = b.on = b.started = false;
            }
            foreach (var kid in s.tr.kids)
            {
                var kg = Copy(kid.go, map, gos);
                kg.tr.par = g.tr;
                g.tr.kids.Add(kg.tr);
            }
            return g;
        }

        static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        /// <summary>
        /// Reference fields are gathered whether public or private and whether marked for
        /// serialization or not, so a private non-serialized reference into the copied hierarchy is
        /// redirected too, whereas Unity's Instantiate carries only serialized fields.
        /// </summary>
        static FieldInfo[] Fields(Type t)
        {
            FieldInfo[] r;
            if (fieldCache.TryGetValue(t, out r)) return r;
            var l = new List<FieldInfo>();
            for (var b = t; b != null && b != typeof(Object); b = b.BaseType)
                l.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.FieldType.IsValueType && f.FieldType != typeof(string)));
            return fieldCache[t] = l.ToArray();
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // Arrays, lists and serializable plain classes are copied (as Unity's serializer does), then remapped.
        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || depth > 8) return v;
            var o = v as Object;
            if (o != null) { Object r; return map.TryGetValue(o, out r) ? r : v; }
            var ev = v as UnityEvent;
            if (ev != null) return ev.Copy(x => (Object)Remap(x, map, depth + 1));
            var t = v.GetType();
            if (t.IsArray)
            {
                var a = (Array)((Array)v).Clone();
                if (!t.GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) l.Add(Remap(x, map, depth + 1));
                return l;
            }
            if (t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t))
            {
                var c = memberwise.Invoke(v, null);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.FieldType.IsValueType) f.SetValue(c, Remap(f.GetValue(c), map, depth + 1));
                return c;
            }
            return v;
        }
    }
}
