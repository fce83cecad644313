// Stand-in for the Facebook SDK for Unity (FB.API, FBResult, Facebook.HttpMethod). The Graph API is not
// reached here: every call answers its callback with an error result, but the signed-in user's friends query,
// which SPFacebook answers with the friends a test (or the start's sign-in) named.
using System.Collections.Generic;
using Facebook;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public delegate void FacebookDelegate(FBResult result);
}

/// <summary>
/// A Facebook answer: the response text, or the error when it failed.
/// </summary>
public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		if (callback != null)
		{
			// Only the signed-in user's friends query is answered (SPFacebook holds them).
			string friends = SA_Singleton<SPFacebook>.instance.FriendsAnswer(query);
			callback(friends != null ? new FBResult(friends) : new FBResult("", "Facebook Graph API is not reachable"));
		}
	}
}
