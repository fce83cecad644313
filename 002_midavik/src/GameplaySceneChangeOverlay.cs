/*
 * Fades a full-screen background in and out with alpha tweens and calls an optional callback when
 * each fade ends. Awake stores the static instance. While Main.showLoading is set, the overlay
 * starts opaque so that Update can fade it out after loading; otherwise the component disables
 * itself. The two flags make a repeated call return early while its own fade is running.
 */
using UnityEngine;
using Garravel.NGUI;

public class GameplaySceneChangeOverlay : MonoBehaviour
{
	private const float FADE_IN_OUT_DURATION = 0.2f;

	private const int WAIT_FRAMES_AFTER_FADE_IN = 3;

	public GameObject background;

	private static GameplaySceneChangeOverlay instance;

	private bool fadeingIn;

	private bool fadeingOut;

	private int waitFramesBeforeFadeOut;

	public static GameplaySceneChangeOverlay Instance
	{
		get
		{
			return instance;
		}
	}

	public void FadeInAndExecute(EventDelegate.Callback onFadeInDone)
	{
		if (fadeingIn)
		{
			return;
		}
		fadeingIn = true;
		fadeingOut = false;
		background.SetActive(true);
		UIUtils.SetUIAlpha(background, 0f);
		TweenAlpha tween = TweenAlpha.Begin(background, 0.2f, 1f);
		// Clearing removes callbacks that an earlier fade left on a reused tween, so only this
		// call's callback runs.
		tween.onFinished.Clear();
		EventDelegate.Add(tween.onFinished, delegate
		{
			fadeingIn = false;
			if (onFadeInDone != null)
			{
				onFadeInDone();
			}
		}, true);
	}

	public void FadeOutAndExecute(EventDelegate.Callback onFadeOutDone)
	{
		// If the background is already inactive, nothing fades and the callback is never called.
		if (fadeingOut || !background.activeSelf)
		{
			return;
		}
		fadeingIn = false;
		fadeingOut = true;
		TweenAlpha tween = TweenAlpha.Begin(background, 0.2f, 0f);
		tween.onFinished.Clear();
		EventDelegate.Add(tween.onFinished, delegate
		{
			fadeingOut = false;
			background.SetActive(false);
			if (onFadeOutDone != null)
			{
				onFadeOutDone();
			}
		}, true);
	}

	private void Awake()
	{
		instance = this;
		if (Main.showLoading)
		{
			background.SetActive(true);
			UIUtils.SetUIAlpha(background, 1f);
			waitFramesBeforeFadeOut = 3;
		}
		else
		{
			base.enabled = false;
		}
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
		TweenAlpha tween = background.GetComponent<TweenAlpha>();
		if ((bool)tween)
		{
			tween.onFinished.Clear();
		}
	}

	private void Update()
	{
		// The short-circuit keeps the counter at 3 while loading is shown. After that it reads 3,
		// 2 and 1, and the fade starts on the fourth Update.
		if (Main.showLoading || waitFramesBeforeFadeOut-- > 0)
		{
			return;
		}
		FadeOutAndExecute(null);
		base.enabled = false;
	}
}
