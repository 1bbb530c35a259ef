// Typed commands: one line in, one answer line out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Answers text commands. Run dispatches them; click finds buttons by the "Type.Method" of
    /// their listeners; show walks a member path with reflection and Format turns the result into
    /// one line.
    /// </summary>
    public static class Shell
    {
        /// <summary>
        /// Unlike Scenes, this includes static members, so show can read fields such as
        /// GM.NowDrillType.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static string Execute(string line)
        {
            // Line feeds are turned into a literal \n, so a multi-line Text still gives one output
            // line.
            return Run(line).Replace("\r", "").Replace("\n", "\\n");
        }

        static string Run(string line)
        {
            // The first word is the command, and the rest is trimmed and passed on.
            var w = line.Trim().Split(new[] { ' ' }, 2);
            string rest = w.Length > 1 ? w[1].Trim() : "";
            try
            {
                switch (w[0])
                {
                    case "click": return Click(rest);
                    // Groups pressable listeners by name with an argument summary; ten event
                    // buttons print "GM.BtnEvent 1..10".
                    case "buttons": return string.Join(", ", Pressable().GroupBy(p => Name(p)).Select(g => g.Key + Args(g.Select(p => p.Argument))));
                    case "type": return Type(rest);
                    case "key":
                        // Key names parse case-insensitively: "escape" gives KeyCode.Escape; an
                        // unknown name throws and becomes an error line.
                        Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                        Engine.Frame();
                        return "key " + rest;
                    case "wait":
                        // Invariant culture, so "0.5" parses the same whatever the system culture.
                        Engine.Tick(float.Parse(rest, Inv));
                        return "waited " + rest + "s";
                    case "show": return rest + " = " + Format(Member(rest));
                    case "scene": return Engine.SceneName;
                    case "quit": return "bye";
                }
                return "unknown command: " + w[0] + " (click, buttons, type, key, wait, show, scene, quit)";
            }
            catch (Exception e)
            {
                while (e.InnerException != null) e = e.InnerException;
                // Reflection wraps handler errors, so the innermost exception is reported. A plain
                // Exception, as Member throws, shows only its message.
                return "error: " + (e.GetType() == typeof(Exception) ? "" : e.GetType().Name + ": ") + e.Message;
            }
        }

        static string Name(PersistentCall p) { return p.Target.GetType().Name + "." + p.MethodName; }

        /// <summary>
        /// Unity objects print by name and others in invariant form; a null argument gives an empty
        /// string.
        /// </summary>
        static string Arg(object a) { var o = a as UnityEngine.Object; return o != null ? o.name : Convert.ToString(a, Inv); }

        static IEnumerable<PersistentCall> Calls(Button b) { return b.onClick.PersistentCalls.Where(p => p.Target != null); }

        /// <summary>
        /// A button is pressable only when enabled and active through all its parents.
        /// </summary>
        static bool Live(Button b) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }

        static IEnumerable<PersistentCall> Pressable()
        {
            // Inactive objects are found too, then filtered by Live.
            return UnityEngine.Object.FindObjectsOfType<Button>(true).Where(Live).SelectMany(Calls);
        }

        // Int arguments as ranges ("0..369"), others listed.
        static string Args(IEnumerable<object> args)
        {
            // Null arguments are dropped, and non-integer ones are joined with "/".
            var a = args.Where(x => x != null).ToList();
            if (a.Count == 0) return "";
            if (!a.All(x => x is int)) return " " + string.Join("/", a.Select(Arg));
            // Integers are deduplicated, sorted and joined in runs: 5, 1, 2, 3 gives "1..3,5".
            var n = a.Cast<int>().Distinct().OrderBy(x => x).ToList();
            var parts = new List<string>();
            for (int i = 0; i < n.Count; )
            {
                int j = i;
                while (j + 1 < n.Count && n[j + 1] == n[j] + 1) j++;
                parts.Add(j > i ? n[i] + ".." + n[j] : n[i].ToString());
                i = j + 1;
            }
            return " " + string.Join(",", parts);
        }

        static string Click(string rest)
        {
            // "click GM.BtnEvent 3" matches name "GM.BtnEvent" and argument "3", without regard to
            // case; with no argument, any argument matches.
            var w = rest.Split(new[] { ' ' }, 2);
            string arg = w.Length > 1 ? w[1].Trim() : null, what = rest.Trim();
            var found = UnityEngine.Object.FindObjectsOfType<Button>(true)
                .Where(b => Calls(b).Any(p => Name(p) == w[0] && (arg == null || string.Equals(Arg(p.Argument), arg, StringComparison.OrdinalIgnoreCase))))
                .ToList();
            if (found.Count == 0) return "no button for " + what;
            var btn = found.FirstOrDefault(Live);
            if (btn == null)
                return "refused: " + what + (found.Any(b => b.gameObject.activeInHierarchy) ? " is disabled" : " is hidden");
            string err = null;
            try { btn.Click(); }
            catch (Exception e) { while (e.InnerException != null) e = e.InnerException; err = "error: " + e.GetType().Name + ": " + e.Message; }
            Engine.Frame();
            return err ?? "clicked " + what;
        }

        static string Type(string rest)
        {
            var w = rest.Split(new[] { ' ' }, 2);
            var field = Member(w[0]) as InputField;
            if (field == null) return "not an InputField: " + w[0];
            // No text after the path clears the field.
            field.text = w.Length > 1 ? w[1] : "";
            return w[0] + " = " + field.text;
        }

        /// <summary>
        /// The generic FindObjectsOfType&lt;T&gt;(bool) overload, looked up once so First can call
        /// it with a type known only at run time; First passes true.
        /// </summary>
        static readonly MethodInfo FindAll = typeof(UnityEngine.Object).GetMethods()
            .First(m => m.Name == "FindObjectsOfType" && m.IsGenericMethod && m.GetParameters().Length == 1);

        static Dictionary<string, System.Type> types;

        public static System.Type TypeNamed(string name)
        {
            // Built on first use. Grouping by simple name keeps the first match, and the game
            // assembly comes first, so its types win over engine or UI types of the same name.
            if (types == null)
                types = new[] { typeof(GM).Assembly, typeof(GameObject).Assembly, typeof(Button).Assembly }.Distinct()
                    .SelectMany(a => a.GetTypes()).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            System.Type found;
            return types.TryGetValue(name, out found) ? found : null;
        }

        // The first live component of that type in the scene (null when none or not a component).
        public static Component First(System.Type type)
        {
            // Non-component types, and the null that TypeNamed gives for an unknown name, give
            // null.
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            var live = (Array)FindAll.MakeGenericMethod(type).Invoke(null, new object[] { true });
            return live.Length > 0 ? (Component)live.GetValue(0) : null;
        }

        // "Type.Member[.Member...]": a field or property of the first such component, or a static one.
        static object Member(string path)
        {
            // "GM.NowDrillType" is static and needs no instance. "GM.DepthText.text" takes the
            // first GM, its DepthText field, then that Text's text property.
            var w = path.Split('.');
            var type = TypeNamed(w[0]);
            if (type == null) throw new Exception("no type " + w[0]);
            object v = First(type);
            for (int i = 1; i < w.Length; i++)
            {
                // The first step searches the named type; later steps search the runtime type of
                // the value reached so far.
                var t = i == 1 ? type : v.GetType();
                MemberInfo m = null;
                for (var b = t; b != null && m == null; b = b.BaseType)
                    m = (MemberInfo)b.GetField(w[i], All) ?? b.GetProperty(w[i], All);
                if (m == null) throw new Exception("no member " + t.Name + "." + w[i]);
                var f = m as FieldInfo;
                bool isStatic = f != null ? f.IsStatic : ((PropertyInfo)m).GetGetMethod(true).IsStatic;
                if (!isStatic && v == null) throw new Exception("no " + t.Name + " in the scene");
                v = f != null ? f.GetValue(isStatic ? null : v) : ((PropertyInfo)m).GetValue(isStatic ? null : v, null);
                // A null in the middle stops with "X is null", while a null at the end is returned
                // and printed as "null".
                if (v == null && i < w.Length - 1) throw new Exception(w[i] + " is null");
            }
            return v;
        }

        /// <summary>
        /// Parallel arrays: an exact match prints the word, and any other colour prints four
        /// values, such as "(1, 0.5, 0, 1)".
        /// </summary>
        static readonly Color[] Named = { Color.white, Color.black, Color.gray, Color.yellow, Color.red };
        static readonly string[] Names = { "white", "black", "gray", "yellow", "red" };

        static string Format(object v)
        {
            var o = v as UnityEngine.Object;
            // A destroyed Unity object compares equal to null under Unity's overloaded ==, so it
            // also prints "null".
            if (v == null || (o is UnityEngine.Object && o == null)) return "null";
            var c = v as Component;
            // A component on an inactive object gets "(hidden)". A Transform is exempt, since its
            // position is shown either way.
            return c != null && !(v is Transform) && !c.gameObject.activeInHierarchy ? Value(v) + " (hidden)" : Value(v);
        }

        static string Value(object v)
        {
            var o = v as UnityEngine.Object;
            // Specific UI types are tested before the generic name fallback below, so a Text shows
            // its text rather than its object name.
            if (v is Text) return ((Text)v).text;
            if (v is InputField) return ((InputField)v).text;
            if (v is Image) return "sprite " + Format(((Image)v).sprite) + ", color " + Format(((Image)v).color);
            if (v is SpriteRenderer) return "sprite " + Format(((SpriteRenderer)v).sprite) + ", color " + Format(((SpriteRenderer)v).color);
            if (v is Slider) return Format(((Slider)v).value);
            if (v is Button) return "enabled " + ((Button)v).enabled;
            if (v is GameObject)
            {
                var g = (GameObject)v;
                // "active (parent hidden)" means the object itself is on but a parent is off.
                return (g.activeSelf ? "active" : "inactive") + (g.activeSelf && !g.activeInHierarchy ? " (parent hidden)" : "");
            }
            if (v is Transform) return Convert.ToString(((Transform)v).position, Inv);
            if (o != null) return o.name;
            if (v is Color)
            {
                var k = (Color)v;
                int i = Array.IndexOf(Named, k);
                return i >= 0 ? Names[i] : string.Format(Inv, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", k.r, k.g, k.b, k.a);
            }
            // Strings are excluded because they enumerate characters; an array of 10 boxes prints
            // "[10] " and then each element formatted.
            if (v is IEnumerable && !(v is string))
            {
                var items = ((IEnumerable)v).Cast<object>().Select(Format).ToList();
                return "[" + items.Count + "] " + string.Join(", ", items);
            }
            return Convert.ToString(v, Inv);
        }
    }
}
