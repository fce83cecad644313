using System.Collections.Generic;

/// <summary>
/// The signed-in social account (token, id, profile, friends who play) and the address of the
/// downloadable asset bundles on the game's server.
/// </summary>
public static class RemoteSettings
{
	public static string PROVIDER_TOKEN;
	public static string PROVIDER_ID;
	public static FacebookUserInfo PROVIDER_DATA;
	public static List<Dictionary<string, object>> PROVIDER_FRIENDS;

	public static string BUNDLE_URL
	{
		get { return Encryptor.PROTOCOLL + Encryptor.REMOTE_DOMAIN + "bundles/"; }
	}

	/// <summary>
	/// The ids of the friends who play; empty when no friends list has been fetched.
	/// </summary>
	public static string[] PROVIDER_FRIENDS_ARRAY()
	{
		if (PROVIDER_FRIENDS == null)
		{
			return new string[0];
		}

		List<string> ids = new List<string>();
		foreach (Dictionary<string, object> friend in PROVIDER_FRIENDS)
		{
			if (friend.ContainsKey("id"))
			{
				ids.Add(friend["id"].ToString());
			}
		}
		return ids.ToArray();
	}
}
