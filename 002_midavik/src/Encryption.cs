using System;
using System.Text;

/// <summary>
/// Seeded stream cipher for strings passed to and from the page: both sides derive the same seeds
/// from a shared hash, and every character consumed advances the seed passed by reference, so the
/// two sides stay in step message after message. Text goes out as Base64.
/// </summary>
public static class Encryption
{
	public static void GenerateSeed(ref double encryptionSeed, ref double decryptionSeed, string hash)
	{
		double seed = 0;
		if (hash != null)
		{
			foreach (char c in hash)
			{
				seed = (seed * 31 + c) % 2147483647;
			}
		}
		encryptionSeed = seed;
		decryptionSeed = seed;
	}

	public static string Encrypt(ref double seed, string text)
	{
		byte[] data = Encoding.UTF8.GetBytes(text);
		for (int i = 0; i < data.Length; i++)
		{
			data[i] ^= nextKeyByte(ref seed);
		}
		return Convert.ToBase64String(data);
	}

	public static string Decrypt(ref double seed, string text)
	{
		byte[] data = Convert.FromBase64String(text);
		for (int i = 0; i < data.Length; i++)
		{
			data[i] ^= nextKeyByte(ref seed);
		}
		return Encoding.UTF8.GetString(data);
	}

	// Park-Miller step: the seed stays a whole number below 2^31 - 1.
	private static byte nextKeyByte(ref double seed)
	{
		seed = (seed * 16807 + 1) % 2147483647;
		return (byte)((long)seed & 0xFF);
	}
}
