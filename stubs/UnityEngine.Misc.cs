// Stand-in for the Unity engine (UnityEngine): prefs, application, assets, audio, physics, input, scenes, events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Random
    {
        static System.Random r = new System.Random();
        public static void InitState(int seed) { r = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : r.Next(min, max); }
        public static float Range(float min, float max) { return min + value * (max - min); }
        public static float value { get { return r.Next(0x1000001) / (float)0x1000000; } }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    // Kept in one text file (env DRILL_PREFS, default playerprefs.txt): "type base64(key) base64(value)" a line.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> d;
        static string FilePath { get { var p = Environment.GetEnvironmentVariable("DRILL_PREFS"); return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p; } }
        static string Enc(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
        static string Dec(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }
        static Dictionary<string, object> D { get { if (d == null) Load(); return d; } }

        internal static void Load()
        {
            d = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split(' ');
                if (p.Length != 3) continue;
                string k = Dec(p[1]), v = Dec(p[2]);
                d[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }
        public static void Save()
        {
            File.WriteAllLines(FilePath, D.Select(kv => (kv.Value is int ? "i " : kv.Value is float ? "f " : "s ") + Enc(kv.Key) + " "
                + Enc(kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        /// <summary>
        /// Every set rewrites the whole file at once; Unity keeps changes in memory until Save is
        /// called or the player quits normally.
        /// </summary>
        static void Set(string key, object v) { D[key] = v; Save(); }
        static T Get<T>(string key, T def) { object v; return D.TryGetValue(key, out v) && v is T ? (T)v : def; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return D.ContainsKey(key); }
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        /// <summary>
        /// Only sets Engine.QuitRequested, where Unity's Quit ends the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        /// <summary>
        /// Always reports Android whatever the host, unlike Unity, which reports the platform it
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string identifier { get { return "com.example.drill"; } }
    }

    /// <summary>
    /// Returns the host's machine name, where Unity returns the device's model.
    /// </summary>
    public static class SystemInfo { public static string deviceModel { get { return Environment.MachineName; } } }

    public static class Resources
    {
        static Dictionary<string, Object> builtins = new Dictionary<string, Object>();
        public static T GetBuiltinResource<T>(string path) where T : Object { return (T)GetBuiltinResource(typeof(T), path); }
        /// <summary>
        /// Makes and caches a blank instance named after the path's file name instead of loading an
        /// engine asset, so repeated calls with the same type and path give the same object.
        /// </summary>
        public static Object GetBuiltinResource(Type type, string path)
        {
            Object o;
            if (!builtins.TryGetValue(type.Name + "/" + path, out o))
            {
                o = (Object)Activator.CreateInstance(type);
                o.name = Path.GetFileNameWithoutExtension(path);
                builtins[type.Name + "/" + path] = o;
            }
            return o;
        }
    }

    // Assets: blank placeholders; the host names them.
    public class Font : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class AudioClip : Object { }
    public class Material : Object { public Vector2 mainTextureOffset; }

    public class Renderer : Component
    {
        Material mat;
        public Material material { get { return mat ?? (mat = new Material { name = name + " (Instance)" }); } }
    }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets isPlaying, so nothing sounds and isPlaying stays true until Stop; in
        /// Unity it turns false once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
    public static class AudioListener { public static float volume = 1; }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public enum ForceMode2D { Force, Impulse }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        /// <summary>
        /// Changes velocity at once by force times Time.deltaTime, as if mass were one; Unity
        /// divides by the body's mass and applies the force over the physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime); }
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { angularVelocity += torque * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual Vector3 Half() { var s = transform.localScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Half() { var s = transform.localScale; return new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }
    public class Canvas : Behaviour { public RenderMode renderMode; }

    public enum KeyCode { Escape = 27 }
    public static class Input { public static bool GetKeyDown(KeyCode key) { return Engine.keysNow.Contains(key); } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Deferred to the end of the current frame, as Unity does.
        public static void LoadScene(string sceneName) { Engine.Request(sceneName); }
    }
}

namespace UnityEngine.Events
{
    public class PersistentCall { public Object Target; public string MethodName; public object Argument; }

    public class UnityEvent
    {
        List<PersistentCall> pcalls = new List<PersistentCall>();
        public IReadOnlyList<PersistentCall> PersistentCalls { get { return pcalls; } }
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            pcalls.Add(new PersistentCall { Target = target, MethodName = methodName, Argument = argument });
        }
        // Persistent (scene-wired) calls.
        public void Invoke()
        {
            foreach (var p in pcalls.ToArray())
            {
                if (!p.Target) continue;
                int n = p.Argument == null ? 0 : 1;
                var m = p.Target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == p.MethodName && x.GetParameters().Length == n);
                if (m == null) throw new MissingMethodException(p.Target.GetType().Name, p.MethodName);
                var args = new object[n];
                if (n == 1)
                {
                    var pt = m.GetParameters()[0].ParameterType;
                    args[0] = pt.IsInstanceOfType(p.Argument) ? p.Argument : Convert.ChangeType(p.Argument, pt, CultureInfo.InvariantCulture);
                }
                try { m.Invoke(p.Target, args); }
                catch (TargetInvocationException x) { ExceptionDispatchInfo.Capture(x.InnerException).Throw(); }
            }
        }
        internal UnityEvent Copy(Func<Object, Object> remap)
        {
            var e = (UnityEvent)MemberwiseClone();
            e.pcalls = pcalls.Select(p => new PersistentCall { Target = remap(p.Target), MethodName = p.MethodName, Argument = p.Argument }).ToList();
            return e;
        }
    }
}

namespace UnityEngine.Sprites { public static class DataUtility { } }
namespace UnityEngine.Advertisements { public static class Advertisement { } }
