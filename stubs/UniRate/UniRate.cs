// Stand-in for UniRate (onevcat), the rate-this-app prompt (UniRateMarketType in 002_midavik/src is the
// plug-in's own). It counts the game's events; once eventsUntilPrompt have been logged with leave to prompt,
// it asks the ShouldUniRatePromptForRating handlers and shows its prompt only if none says no. There is no
// store or native dialog here, so the prompt is only logged.
using UnityEngine;

public class UniRate : MonoBehaviour
{
	public delegate bool ShouldUniRateDelegate();

	public event ShouldUniRateDelegate ShouldUniRatePromptForRating;

	public int eventsUntilPrompt = 10;

	private static UniRate _instance;
	private int eventCount;

	static UniRate()
	{
		Engine.Resetting += () => _instance = null;
	}

	public static UniRate Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(UniRate)) as UniRate;
				if (_instance == null)
				{
					GameObject go = new GameObject("UniRateManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<UniRate>();
				}
			}
			return _instance;
		}
	}

	public void LogEvent(bool canPromptForRating)
	{
		eventCount++;
		if (canPromptForRating && eventCount >= eventsUntilPrompt && ShouldPrompt())
		{
			PromptIfNetworkAvailable();
		}
	}

	public void PromptIfNetworkAvailable()
	{
		Debug.Log("UniRate: rate prompt (no store here)");
	}

	private bool ShouldPrompt()
	{
		if (ShouldUniRatePromptForRating == null)
		{
			return true;
		}
		foreach (ShouldUniRateDelegate handler in ShouldUniRatePromptForRating.GetInvocationList())
		{
			if (!handler())
			{
				return false;
			}
		}
		return true;
	}
}
