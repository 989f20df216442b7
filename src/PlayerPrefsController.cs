using System.Collections.Generic;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using MIVEFEN.LitJson;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;

/// <summary>
/// Every save of the game, kept in step with the server through PlayerPrefsManager. Ints and bools
/// (1 or 0) live in one dictionary that SaveAll writes as a JSON string encrypted with ObscuredPrefs
/// under IntKey and hands on under EncryptedIntKey; that is the copy other devices and friends read
/// back. Floats, longs and strings are plain PlayerPrefsManager entries, one key each.
/// </summary>
public static class PlayerPrefsController
{
    public const string IntKey = "IntPrefs";
    public const string EncryptedIntKey = "EncryptedIntPrefs";

    static Dictionary<string, int> ints;
    static bool changed;

    /// <summary>
    /// Read before Init (the loader asks for CanAutoLogGPS first), it loads on first use.
    /// </summary>
    static Dictionary<string, int> Ints
    {
        get
        {
            if (ints == null)
            {
                Init();
            }
            return ints;
        }
    }

    /// <summary>
    /// (Re)loads the int prefs from the PlayerPrefsManager copy, which SetLocalPrefs overwrites with
    /// the server's; unsaved changes are dropped.
    /// </summary>
    public static void Init()
    {
        string json = ObscuredPrefs.DecryptStringValue(IntKey, PlayerPrefsManager.Get(EncryptedIntKey), "{}");
        ints = JsonMapper.ToObject<Dictionary<string, int>>(json);
        changed = false;
    }

    /// <summary>
    /// Writes the int prefs when anything changed since the last call, then the key list and the
    /// prefs file. GameController calls it every frame.
    /// </summary>
    public static void SaveAll()
    {
        if (!changed)
        {
            return;
        }
        changed = false;
        ObscuredPrefs.SetString(IntKey, JsonMapper.ToJson(Ints));
        PlayerPrefsManager.Set(EncryptedIntKey, PlayerPrefs.GetString(IntKey), true);
        PlayerPrefs.Save();
    }

    public static void DeleteAll()
    {
        Ints.Clear();
        PlayerPrefs.DeleteAll();
        changed = true;
    }

    public static void DeleteKey(string key)
    {
        if (!Ints.Remove(key))
        {
            PlayerPrefsManager.Delete(key);
        }
        changed = true;
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        int value;
        return Ints.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        Ints[key] = value;
        changed = true;
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        return GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        SetInt(key, value ? 1 : 0);
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        string value = PlayerPrefsManager.Get(key, null);
        return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
    }

    public static void SetFloat(string key, float value)
    {
        SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static long GetLong(string key, long defaultValue = 0)
    {
        string value = PlayerPrefsManager.Get(key, null);
        return value == null ? defaultValue : long.Parse(value, CultureInfo.InvariantCulture);
    }

    public static void SetLong(string key, long value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefsManager.Get(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefsManager.Set(key, value);
        changed = true;
    }
}
