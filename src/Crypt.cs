using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Saved ints, kept in PlayerPrefs encrypted (AES, a fresh IV in front of each value), so the
/// stored text is not the plain number and can't be edited as one.
/// </summary>
public class Crypt {

	static readonly byte[] Key = Encoding.ASCII.GetBytes("Meter_Score_Save");

	public static void SetInt(string key, int value)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Key;
			byte[] cipher = aes.EncryptCbc(BitConverter.GetBytes(value), aes.IV);
			byte[] stored = new byte[aes.IV.Length + cipher.Length];
			aes.IV.CopyTo(stored, 0);
			cipher.CopyTo(stored, aes.IV.Length);
			PlayerPrefs.SetString(key, Convert.ToBase64String(stored));
		}
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		if (!PlayerPrefs.HasKey(key))
			return defaultValue;
		byte[] stored = Convert.FromBase64String(PlayerPrefs.GetString(key));
		using (Aes aes = Aes.Create())
		{
			aes.Key = Key;
			int ivLength = aes.BlockSize / 8;
			byte[] plain = aes.DecryptCbc(stored.AsSpan(ivLength), stored.AsSpan(0, ivLength));
			return BitConverter.ToInt32(plain, 0);
		}
	}
}
