// Stand-in for the EncryptedPlayerPrefs wrapper: values in PlayerPrefs under their key, each with a checksum made with the keys.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    // The checksum lives under "<key>_cs": MD5 of key, value text and the keys.
    static string Checksum(string key, string value)
    {
        using (var md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key + "|" + value + "|" + string.Join("|", keys ?? new string[0])));
            return System.BitConverter.ToString(hash).Replace("-", "");
        }
    }

    static bool Checked(string key, string value)
    {
        return PlayerPrefs.GetString(key + "_cs", "") == Checksum(key, value);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString(key + "_cs", Checksum(key, value.ToString(CultureInfo.InvariantCulture)));
    }

    public static int GetInt(string key, int defaultValue)
    {
        int value = PlayerPrefs.GetInt(key, defaultValue);
        return Checked(key, value.ToString(CultureInfo.InvariantCulture)) ? value : defaultValue;
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.SetString(key + "_cs", Checksum(key, value.ToString("R", CultureInfo.InvariantCulture)));
    }

    public static float GetFloat(string key, float defaultValue)
    {
        float value = PlayerPrefs.GetFloat(key, defaultValue);
        return Checked(key, value.ToString("R", CultureInfo.InvariantCulture)) ? value : defaultValue;
    }
}
