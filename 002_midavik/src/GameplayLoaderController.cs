using System;
using UnityEngine;

/// <summary>
/// The loading view of the gameplay loader scene; it is ready once it has started, and tells
/// onReady so. While the level loads it shows the progress that Facade.ChangeMinigameProgress
/// reports on its LoaderScreen, and it goes when the level begins (Facade.onMinigameStart
/// "game_begin").
/// </summary>
public class GameplayLoaderController : MonoBehaviour
{
	public event Action<GameplayLoaderController> onReady;

	private bool _isReady;

	public bool isReady
	{
		get { return _isReady; }
	}

	void Start()
	{
		Facade.ChangeMinigameProgress += OnProgress;
		Facade.onMinigameStart += OnMinigameStart;
		_isReady = true;
		if (onReady != null)
		{
			onReady(this);
		}
	}

	void OnDestroy()
	{
		Facade.ChangeMinigameProgress -= OnProgress;
		Facade.onMinigameStart -= OnMinigameStart;
	}

	private void OnProgress(int pProgress)
	{
		GetComponent<LoaderScreen>().BaseLabel = "Loading " + pProgress + "%";
	}

	private void OnMinigameStart(string pStartType, int pEnergyCost)
	{
		if (pStartType == "game_begin")
		{
			Destroy(gameObject);
		}
	}
}
