// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs: values are stored through
// UnityEngine.PlayerPrefs under the key as given, with a small encryption of this stand-in's own
// (UTF-8 bytes XOR the key, then Base64); DecryptStringValue reads back what SetString wrote.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, Convert.ToBase64String(Xor(key, Encoding.UTF8.GetBytes(value))));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return DecryptStringValue(key, PlayerPrefs.GetString(key, string.Empty), defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.TryParse(GetString(key, null), out int value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        /// <summary>Decrypts a value as stored by SetString under this key; anything else gives defaultValue.</summary>
        public static string DecryptStringValue(string key, string encryptedValue, string defaultValue = "")
        {
            byte[] bytes = new byte[(encryptedValue ?? string.Empty).Length];
            if (string.IsNullOrEmpty(encryptedValue) || !Convert.TryFromBase64String(encryptedValue, bytes, out int length))
            {
                return defaultValue;
            }
            return Encoding.UTF8.GetString(Xor(key, bytes), 0, length);
        }

        private static byte[] Xor(string key, byte[] bytes)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            for (int i = 0; keyBytes.Length > 0 && i < bytes.Length; i++)
            {
                bytes[i] ^= keyBytes[i % keyBytes.Length];
            }
            return bytes;
        }
    }
}
