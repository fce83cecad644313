// Stand-in for Stan's Assets' GooglePlayManager (Google Play games services: scores, achievements, their
// screens). Without a signed-in player every call fails; a score answers through ActionSoreSubmited on the
// next frame, and the screens are only logged.
using System;
using UnityEngine;

public class GP_GamesResult
{
	public GP_GamesResult(string leaderboardId, string message)
	{
		this.leaderboardId = leaderboardId;
		this.message = message;
	}

	public string leaderboardId { get; private set; }
	public string message { get; private set; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GP_GamesResult> ActionSoreSubmited;

	static GooglePlayManager()
	{
		Engine.Resetting += () => ActionSoreSubmited = null;
	}

	private static bool SignedIn
	{
		get { return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED; }
	}

	public void submitScore(string leaderboardName, long score)
	{
		AnswerNextFrame(() =>
		{
			if (ActionSoreSubmited != null)
			{
				ActionSoreSubmited(new GP_GamesResult(leaderboardName, SignedIn ? "Score " + score + " submitted" : "Player not signed in"));
			}
		});
	}

	public void IncrementAchievement(string achievementName, int numsteps)
	{
		if (SignedIn)
		{
			Debug.Log("Google Play: achievement " + achievementName + " +" + numsteps);
		}
	}

	public void ShowAchievementsUI()
	{
		if (SignedIn)
		{
			Debug.Log("Google Play: achievements screen");
		}
	}

	public void showLeaderBoardsUI()
	{
		if (SignedIn)
		{
			Debug.Log("Google Play: leaderboards screen");
		}
	}
}
