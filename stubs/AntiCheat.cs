// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat): ObscuredInt keeps its value encrypted in memory; ObscuredPrefs keeps encrypted, checked values in PlayerPrefs.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        static readonly System.Random random = new System.Random();
        int key;
        int hidden;

        ObscuredInt(int value)
        {
            key = random.Next();
            hidden = value ^ key;
        }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.hidden ^ value.key; }
        public override string ToString() { return ((int)this).ToString(); }
    }

    // A value is stored under "OP" + MD5(key) as 16 hex digits: the value XOR a mask made from the key,
    // then a check made from key and value. A value that fails the check reports an alteration.
    public static class ObscuredPrefs
    {
        public static Action onAlterationDetected;

        static byte[] Hash(string text)
        {
            using (var md5 = MD5.Create()) return md5.ComputeHash(Encoding.UTF8.GetBytes("ObscuredPrefs:" + text));
        }

        static string Hex(byte[] bytes) { return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant(); }
        static string PrefKey(string key) { return "OP" + Hex(Hash(key)); }
        static int Mask(string key) { return BitConverter.ToInt32(Hash("mask:" + key), 0); }
        static string Check(string key, int value) { return Hex(Hash(key + "=" + value)).Substring(0, 8); }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetString(PrefKey(key), (value ^ Mask(key)).ToString("x8") + Check(key, value));
        }

        public static int GetInt(string key, int defaultValue)
        {
            if (!PlayerPrefs.HasKey(PrefKey(key))) return defaultValue;
            string stored = PlayerPrefs.GetString(PrefKey(key), "");
            int value;
            if (stored.Length == 16 && int.TryParse(stored.Substring(0, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                value ^= Mask(key);
                if (stored.Substring(8) == Check(key, value)) return value;
            }
            if (onAlterationDetected != null) onAlterationDetected();
            return defaultValue;
        }

        public static void Save() { PlayerPrefs.Save(); }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public class ObscuredCheatingDetector
    {
        // A tampered ObscuredInt never happens in this stand-in, so the callback is never called.
        public static void StartDetection(Action callback) { }
    }
}
