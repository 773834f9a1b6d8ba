// Stand-in for the EncryptedPlayerPrefs helper: PlayerPrefs whose key names are hashed and whose values are AES-encrypted.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    // The app's fixed secret; the AES key is its SHA-256.
    const string AppSecret = "racinggame.EncryptedPlayerPrefs.v1";
    static readonly byte[] aesKey = SHA256.HashData(Encoding.UTF8.GetBytes(AppSecret));

    public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
    public static void SetFloat(string key, float value) { Write(key, value.ToString("R", CultureInfo.InvariantCulture)); }
    public static void SetString(string key, string value) { Write(key, value); }

    public static int GetInt(string key, int defaultValue = 0)
    {
        int v;
        string s = Read(key);
        return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        float v;
        string s = Read(key);
        return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return Read(key) ?? defaultValue;
    }

    // The stored name: the hex SHA-256 of the key with the secret, so the names do not show either.
    static string HashedKey(string key)
    {
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(AppSecret + ":" + key)));
    }

    // Stored as base64 of a fresh IV followed by the AES-CBC ciphertext of the UTF-8 value.
    static void Write(string key, string value)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = aesKey;
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value ?? ""), aes.IV);
            byte[] all = new byte[aes.IV.Length + cipher.Length];
            Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
            Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
            PlayerPrefs.SetString(HashedKey(key), Convert.ToBase64String(all));
        }
    }

    // The decrypted value, or null where the key is missing or its value does not decrypt.
    static string Read(string key)
    {
        string hashed = HashedKey(key);
        if (!PlayerPrefs.HasKey(hashed)) return null;
        try
        {
            byte[] all = Convert.FromBase64String(PlayerPrefs.GetString(hashed, ""));
            if (all.Length <= 16) return null;
            using (Aes aes = Aes.Create())
            {
                aes.Key = aesKey;
                byte[] iv = new byte[16];
                Buffer.BlockCopy(all, 0, iv, 0, 16);
                byte[] cipher = new byte[all.Length - 16];
                Buffer.BlockCopy(all, 16, cipher, 0, cipher.Length);
                return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, iv));
            }
        }
        catch (FormatException) { return null; }
        catch (CryptographicException) { return null; }
    }
}
