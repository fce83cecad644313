using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 of a text as 32 lower-case hex digits; the tables hash their guarded values with it.
/// </summary>
public static class MD5Utils
{
	public static string md5Hash(string text)
	{
		byte[] hash;
		using (MD5 md5 = MD5.Create())
		{
			hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		}

		StringBuilder builder = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
		{
			builder.Append(b.ToString("x2"));
		}
		return builder.ToString();
	}
}
