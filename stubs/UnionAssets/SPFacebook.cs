// Stand-in for Stan's Assets' SPFacebook (Mobile Social plug-in's Facebook wrapper). Facebook is not reached
// here: Init completes, and logging in or loading the user's data fails, each answering on the next frame
// through the events the game listens to. Only a test (or the start's sign-in command) may sign a user in,
// through SignInForTests, naming the user's friends who play.
using System;
using UnityEngine;

/// <summary>
/// The signed-in Facebook user.
/// </summary>
public class FacebookUserInfo
{
	public string id;
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
	private static FacebookUserInfo userForTests;
	private static string tokenForTests;
	private static string[] friendsForTests = new string[0];

	private bool loggedIn;
	private FacebookUserInfo _userInfo;

	public event Action OnInitCompleteAction;
	// Raised by the SDK when its dialogs hide the game; no dialog shows here.
	public event Action<bool> OnFocusChangedAction;
	public event Action<FBResult> OnAuthCompleteAction;
	public event Action<FBResult> OnUserDataRequestCompleteAction;

	static SPFacebook()
	{
		Engine.Resetting += () =>
		{
			userForTests = null;
			tokenForTests = null;
			friendsForTests = new string[0];
		};
	}

	/// <summary>
	/// For tests and the start's sign-in command (the player on the device): the next Login signs in as
	/// this user with this token (no user: it fails again); the user's friends who play are these.
	/// </summary>
	public static void SignInForTests(string userId, string accessToken, params string[] friendIds)
	{
		userForTests = userId == null ? null : new FacebookUserInfo { id = userId };
		tokenForTests = accessToken;
		friendsForTests = friendIds;
	}

	/// <summary>
	/// The Graph API's answer to the signed-in user's friends query (FB.API): the friends who play, or
	/// null for any other query.
	/// </summary>
	internal string FriendsAnswer(string query)
	{
		if (!loggedIn || _userInfo == null || !query.StartsWith(_userInfo.id + "/friends"))
		{
			return null;
		}
		System.Collections.Generic.List<object> data = new System.Collections.Generic.List<object>();
		foreach (string id in friendsForTests)
		{
			data.Add(new System.Collections.Generic.Dictionary<string, object> { { "id", id }, { "installed", true } });
		}
		return JsonFx.Json.JsonWriter.Serialize(new System.Collections.Generic.Dictionary<string, object> { { "data", data } });
	}

	public bool IsLoggedIn
	{
		get { return loggedIn; }
	}

	public string AccessToken
	{
		get { return loggedIn ? tokenForTests : null; }
	}

	public FacebookUserInfo userInfo
	{
		get { return _userInfo; }
	}

	public void Init()
	{
		AnswerNextFrame(() =>
		{
			if (OnInitCompleteAction != null)
			{
				OnInitCompleteAction();
			}
		});
	}

	public void Login(params string[] scopes)
	{
		AnswerNextFrame(() =>
		{
			loggedIn = userForTests != null;
			FBResult result = loggedIn ? new FBResult("{\"access_token\":\"" + tokenForTests + "\"}") : new FBResult("", "User cancelled login");
			if (OnAuthCompleteAction != null)
			{
				OnAuthCompleteAction(result);
			}
		});
	}

	public void Logout()
	{
		loggedIn = false;
		_userInfo = null;
	}

	public void LoadUserData()
	{
		AnswerNextFrame(() =>
		{
			FBResult result;
			if (loggedIn)
			{
				_userInfo = userForTests;
				result = new FBResult(JsonFx.Json.JsonWriter.Serialize(_userInfo));
			}
			else
			{
				result = new FBResult("", "User is not logged in");
			}
			if (OnUserDataRequestCompleteAction != null)
			{
				OnUserDataRequestCompleteAction(result);
			}
		});
	}
}
