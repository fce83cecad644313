/*
 * While enabled, listens for the global revive and failure events. It handles each one by closing
 * the abort, settings, failure and revive screens and then showing the requested screen.
 */
using UnityEngine;

/// <summary>
///   <para>GUI controller</para>
/// </summary>
///
public class PopupsController : MonoBehaviour
{
	public AbortController abortScreen;
	public SettingsController settingsScreen;
	public FailureAndReviveController failureScreen;
	public FailureAndReviveController reviveScreen;

	void OnEnable()
	{
		GameGlobalEventDispatcher d = GameGlobalEventDispatcher.Instance;
		d.addEventListener("showReviveScreen", OnShowReviveScreen);
		d.addEventListener("showFailureScreen", OnShowFailureScreen);
	}

	void OnDisable()
	{
		GameGlobalEventDispatcher d = GameGlobalEventDispatcher.Instance;
		// The implicit bool check skips unsubscribing when the dispatcher instance is missing or
		// has been destroyed.
		if (d)
		{
			d.removeEventListener("showReviveScreen", OnShowReviveScreen);
			d.removeEventListener("showFailureScreen", OnShowFailureScreen);
		}
	}

	void OnShowReviveScreen(CustomEvent customEvent)
	{
		CloseAllScreens();
		reviveScreen.Show();
	}

	void OnShowFailureScreen(CustomEvent customEvent)
	{
		CloseAllScreens();
		failureScreen.Show();
	}

	private void CloseAllScreens()
	{
		abortScreen.Close();
		settingsScreen.Close();
		failureScreen.Close();
		reviveScreen.Close();
	}
}
