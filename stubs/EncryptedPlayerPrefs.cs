// Replacement for the EncryptedPlayerPrefs script: values are kept in PlayerPrefs beside a check made
// from the key, the value and the keys, so that a value edited outside the game reads back as missing.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

    public static void SetInt(string key, int value) => SetString(key, value.ToString());

    public static string GetString(string key)
    {
        string value = PlayerPrefs.GetString(key);
        return PlayerPrefs.GetString(key + "_check") == Check(key, value) ? value : "";
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.SetString(key + "_check", Check(key, value));
    }

    static string Check(string key, string value) =>
        Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(key + "\n" + value + "\n" + string.Join("\n", keys))));
}
