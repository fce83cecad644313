// Stand-in for Stan's Assets' GooglePlayConnection (Google Play games sign-in). There is no Play service
// here: connect answers, on the next frame, that sign-in failed and the state goes back to disconnected.
// Only a test (or the start's sign-in command, the player signing in on the device) may make it succeed,
// through SignInForTests.
using System;
using UnityEngine;

public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
	public GooglePlayConnectionResult(bool isSuccess)
	{
		IsSuccess = isSuccess;
	}

	public bool IsSuccess { get; private set; }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	private static GPConnectionState _state = GPConnectionState.STATE_UNCONFIGURED;
	private static bool signedInForTests;

	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	public static event Action<GPConnectionState> ActionConnectionStateChanged;

	static GooglePlayConnection()
	{
		Engine.Resetting += () =>
		{
			_state = GPConnectionState.STATE_UNCONFIGURED;
			signedInForTests = false;
			ActionConnectionResultReceived = null;
			ActionConnectionStateChanged = null;
		};
	}

	public static GPConnectionState state
	{
		get { return _state; }
	}

	/// <summary>
	/// For tests and the start's sign-in command (the player on the device): makes the next connect calls
	/// sign in.
	/// </summary>
	public static void SignInForTests(bool signedIn)
	{
		signedInForTests = signedIn;
	}

	public void connect()
	{
		if (_state == GPConnectionState.STATE_CONNECTED || _state == GPConnectionState.STATE_CONNECTING)
		{
			return;
		}
		SetState(GPConnectionState.STATE_CONNECTING);
		AnswerNextFrame(() =>
		{
			bool success = signedInForTests;
			SetState(success ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED);
			if (ActionConnectionResultReceived != null)
			{
				ActionConnectionResultReceived(new GooglePlayConnectionResult(success));
			}
		});
	}

	public void disconnect()
	{
		SetState(GPConnectionState.STATE_DISCONNECTED);
	}

	private static void SetState(GPConnectionState newState)
	{
		_state = newState;
		if (ActionConnectionStateChanged != null)
		{
			ActionConnectionStateChanged(newState);
		}
	}
}
