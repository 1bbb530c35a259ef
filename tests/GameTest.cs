// Per-test setup: own prefs file and saves folder, a fresh engine, the player's scenes, and a saved game to start from.
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using CodeStage.AntiCheat.ObscuredTypes;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class GameTest : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "drill-test-" + Guid.NewGuid().ToString("N"));
        readonly TextWriter console = Console.Out;
        protected readonly StringWriter Out = new StringWriter();

        protected GameTest()
        {
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("DRILL_PREFS", Path.Combine(dir, "prefs.txt"));
            Environment.SetEnvironmentVariable("DRILL_SAVES", Path.Combine(dir, "saves"));
            Console.SetOut(Out);
            GM.isAutoBox = false; // statics start at their defaults in a new process
            Engine.Reset();
            Scenes.Register();
            UnityEngine.Random.InitState(1); // the same luck on every run
            // The game's own placeholder keys (DataM.Awake sets the same), so a test can seed a saved game first.
            EncryptedPlayerPrefs.keys = new[] { "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3" };
        }

        public void Dispose()
        {
            Console.SetOut(console);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        // Another phone: a new prefs file, the same cloud.
        protected void NewPrefs()
        {
            Environment.SetEnvironmentVariable("DRILL_PREFS", Path.Combine(dir, "prefs2.txt"));
            Engine.Reset();
        }

        protected static string Run(string cmd) { return Shell.Execute(cmd); }

        // A click that must land.
        protected static void Click(string what)
        {
            string r = Run("click " + what);
            Assert.True(r == "clicked " + what, what + " -> " + r);
        }

        protected static bool Refused(string what) { return Run("click " + what).StartsWith("refused"); }

        protected static void Wait(float s) { Engine.Tick(s); }

        protected static void WaitUntil(Func<bool> done, float max, string what)
        {
            for (float t = 0; !done(); t += 0.1f)
            {
                Assert.True(t < max, "timed out: " + what);
                Engine.Tick(0.1f);
            }
        }

        // LOGO, then the game scene it loads, with every Start run.
        protected static void Game()
        {
            Engine.LoadScene("LOGO");
            Wait(1.2f);
            Assert.Equal("game", Engine.SceneName);
        }

        protected static void Mini()
        {
            Game();
            Click("GM.BtnMiniGame");
            Engine.Frame();
            Assert.Equal("mini", Engine.SceneName);
        }

        // The app closed and opened again on the same prefs and saves.
        protected static void Restart(bool mini = false)
        {
            Engine.Reset();
            if (mini) Mini(); else Game();
        }

        protected static int Rubies { get { return ObscuredPrefs.GetInt("RNSAT", 0); } }
        protected static int Keys { get { return GM.Instance.KeyNumAnti; } }

        // ---- a saved game, written the way the game writes it ----

        protected static void SeedRubies(int n)
        {
            PlayerPrefs.SetInt("Antti", 1); // the one-time migration already ran
            ObscuredPrefs.SetInt("RNSAT", n);
        }

        protected static void SeedDrill(int max, int type = 0)
        {
            PlayerPrefs.SetInt("Antti", 1);
            ObscuredPrefs.SetInt("DTMSAT", max);
            EncryptedPlayerPrefs.SetInt("DT", type);
        }

        protected static void SeedItems(params int[] owned)
        {
            var s = new DataM.ISITEMSAVE { isItemSave = new bool[370] };
            foreach (int i in owned) s.isItemSave[i] = true;
            PlayerPrefs.SetString("ITEMSAVE", Serialize(s));
        }

        protected static void SeedRoyal(int count, bool[] owned, int range)
        {
            var s = new DataM.ISITEMROYALSAVE { isItemRoyalSave = new bool[count], ItemRoyalRange = new int[count] };
            for (int i = 0; i < count; i++)
            {
                s.isItemRoyalSave[i] = owned != null && i < owned.Length && owned[i];
                s.ItemRoyalRange[i] = range;
            }
            PlayerPrefs.SetInt("2_3_30", 1);
            PlayerPrefs.SetString("ITEMROYALSAVE", Serialize(s));
        }

        protected static string Serialize(object o)
        {
            var ms = new MemoryStream();
            new BinaryFormatter().Serialize(ms, o);
            return Convert.ToBase64String(ms.ToArray());
        }

        protected static int[] Range(int n) { return Enumerable.Range(0, n).ToArray(); }
    }
}
