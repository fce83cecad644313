/*
 * Shows a drain-combo panel with a countdown bar, a multiplier label and the pending drain score,
 * and animates the total score counter. Listeners registered in OnEnable drive it: drain-mode
 * changes show or hide the panel, and multiplier and drain-score events update the labels only
 * while the panel is visible and no finish sequence is running. Update decays the shared
 * LevelStats timer, first DRAIN_TIME and then DRAIN_TIME_DELAY, and calls FinishDrainCombo once
 * both are used up. Finishing finalizes the combo score, plays a timed pop-and-count-down sequence
 * through the tagged scheduler, and then hides the panel. Total score events that arrive during
 * that sequence are held in totalScoreWasChanged and applied later, and each applied update raises
 * EVENT_TOTAL_SCORE_COUNTER_WAS_CHANGED for ScoreStarsBar.
 */
using UnityEngine;

public class ScoreMultiplierBar : MonoBehaviour
{
	/// <summary>
	/// Dispatched by UpdateTotalScore each time the total score counter starts tweening, and
	/// ScoreStarsBar listens for it to advance star progress.
	/// </summary>
	public const string EVENT_TOTAL_SCORE_COUNTER_WAS_CHANGED = "totalScoreCounterWasChanged";
	private const float FADE_IN_OUT_DURATION = 0.3f;
	private const float SCORE_UPDATE_DURATION = 0.2f;
	private const float MULTIPLIER_UPDATE_DURATION = 0.2f;
	private const float BOLT_ANIMATION_TIME = 0.5f;
	/// <summary>
	/// Every callback this bar schedules carries this tag, so UnscheduleAllForTag cancels only this
	/// bar's pending steps.
	/// </summary>
	private readonly object myTag = new object();

	public UIPanel uiPanel;
	public UISprite timerBar;
	public UILabel multiplier;
	public UILabel drainScoreLabel;
	public UILabel totalScoreLabel;
	public UISprite boltSprite;

	/// <summary>
	/// True from ShowDrainCombo until HideDrainCombo or StopAllComboAnimations, and Update only
	/// runs the timer while it is set.
	/// </summary>
	private bool isDrainComboVisible = false;
	/// <summary>
	/// Set by FinishDrainCombo. While it is set, multiplier and drain-score events are ignored and
	/// total score updates are deferred.
	/// </summary>
	private bool drainComboFinishSequence = false;
	private bool animateBoolt;
	/// <summary>
	/// Marks a total score change deferred during a finish sequence. It is applied by
	/// ShowDrainCombo or by the finish sequence's delayed step.
	/// </summary>
	private bool totalScoreWasChanged;
	private float boltAnimationTime;
	private float multiplierIncrement;
	/// <summary>
	/// Scales captured in Awake; the pop tweens grow from these and shrink back to them.
	/// </summary>
	private Vector3 multiplierOrgScale;
	private Vector3 drainScoreOrgScale;
	private ContextPausingManager pausingManager;

	private void Awake()
	{
		// Captured before any tween runs, so later pops always return to the size set in the
		// scene.
		multiplierOrgScale = multiplier.transform.localScale;
		drainScoreOrgScale = drainScoreLabel.transform.localScale;
		// Starts inactive and fully transparent, and ShowDrainCombo fades it in from alpha 0.
		this.uiPanel.gameObject.SetActive(false);
		this.uiPanel.alpha = 0.0f;
		this.boltSprite.alpha = 0.0f;
		this.drainScoreLabel.text = string.Empty;
	}

	private void Update()
	{
		// The timer runs only when the game is not paused, the panel is shown and a combo is
		// active.
		if (!pausingManager.isPause && isDrainComboVisible && GameGlobalVariables.LevelStats.DRAIN_COMBO_ACTIVE)
		{
			// While the player is using drain the timer is frozen, but the bar is still redrawn
			// below.
			if (!GameGlobalVariables.LevelStats.PLAYER_USE_DRAIN)
			{
				float deltaTime = Time.smoothDeltaTime;
				// DRAIN_TIME drains first, at DRAIN_COMBO_DECAY per second. Only after it reaches
				// zero does DRAIN_TIME_DELAY count down in plain seconds, which gives a grace
				// period with an empty bar. For example, with DRAIN_TIME at 0.1 and a 0.3 decay
				// step, it drops to -0.2 this frame, and the delay starts counting next frame.
				if (GameGlobalVariables.LevelStats.DRAIN_TIME > 0)
				{
					GameGlobalVariables.LevelStats.DRAIN_TIME -= GamePlay.Score.DRAIN_COMBO_DECAY * deltaTime;
				}
				else if (GameGlobalVariables.LevelStats.DRAIN_TIME_DELAY > 0)
				{
					GameGlobalVariables.LevelStats.DRAIN_TIME_DELAY -= deltaTime;
				}
				// The combo ends when both counters are at or below zero.
				if (GameGlobalVariables.LevelStats.DRAIN_TIME <= 0 && GameGlobalVariables.LevelStats.DRAIN_TIME_DELAY <= 0)
				{
					FinishDrainCombo();
				}
			}
			// Shows the fraction of the full timer that remains; for example, 3 left of a 6-second
			// DRAIN_COMBO_TIMER gives 0.5.
			timerBar.fillAmount = GameGlobalVariables.LevelStats.DRAIN_TIME / GamePlay.Score.DRAIN_COMBO_TIMER;
		}
		// The bolt flashes with alpha rising from 0 to 1 over the first 0.25 s and falling back
		// over the next 0.25 s. At 0.1 s the alpha is 0.1/0.25 = 0.4, and at 0.4 s it is 1 -
		// 0.15/0.25 = 0.4.
		if (animateBoolt)
		{
			boltAnimationTime += Time.smoothDeltaTime;
			// Past the end, the time is reset to 0, so this frame draws alpha 0 and the next
			// UpdateTotalScore flashes from the start.
			if (boltAnimationTime > BOLT_ANIMATION_TIME)
			{
				animateBoolt = false;
				boltAnimationTime = 0.0f;
			}
			float boltAlpha;
			if (boltAnimationTime < BOLT_ANIMATION_TIME * 0.5f)
			{
				boltAlpha = boltAnimationTime / (BOLT_ANIMATION_TIME * 0.5f);
			}
			else
			{
				boltAlpha = 1 - (boltAnimationTime - BOLT_ANIMATION_TIME * 0.5f) / (BOLT_ANIMATION_TIME * 0.5f);
			}
			boltSprite.alpha = boltAlpha;
		}
	}

	private void OnEnable()
	{
		Garravel.Scheduler.Instance.Required();
		GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
		// Each listener here is removed with the same method in OnDisable.
		dispatcher.addEventListener("playerScoreWasChanged", OnTotalScoreChange);
		dispatcher.addEventListener("playerDrainModeWasChanged", OnDrainModeChange);
		dispatcher.addEventListener("playerDrainComboMultiplierWasChanged", OnDrainMultiplierChange);
		dispatcher.addEventListener("playerScoreForDrainWasChanged", OnDrainScoreChange);
		dispatcher.addEventListener("playerWin", OnPlayerWinOrLoose);
		dispatcher.addEventListener("playerLoose", OnPlayerWinOrLoose);
		// Update reads this on every frame while the component is enabled; OnDisable clears it.
		pausingManager = ContextPausingManager.getInstance();
	}

	private void OnDisable()
	{
		StopAllAnimations();
		GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
		// The dispatcher or scheduler may already be destroyed during teardown, and Unity's bool
		// conversion is false for destroyed objects.
		if (dispatcher)
		{
			dispatcher.removeEventListener("playerScoreWasChanged", OnTotalScoreChange);
			dispatcher.removeEventListener("playerDrainModeWasChanged", OnDrainModeChange);
			dispatcher.removeEventListener("playerDrainComboMultiplierWasChanged", OnDrainMultiplierChange);
			dispatcher.removeEventListener("playerScoreForDrainWasChanged", OnDrainScoreChange);
			dispatcher.removeEventListener("playerWin", OnPlayerWinOrLoose);
			dispatcher.removeEventListener("playerLoose", OnPlayerWinOrLoose);
		}

		var scheduler = Garravel.Scheduler.Instance;
		if (scheduler)
		{
			scheduler.UnscheduleAllForTag(myTag);
		}
		// A combo still active on disable is finalized here, and its returned score is not shown.
		if (GameGlobalVariables.LevelStats.DRAIN_COMBO_ACTIVE)
		{
			GameGlobalVariables.LevelStats.FinalizeDrainComboAndGetFinalComboScore();
		}
		pausingManager = null;
	}

	private void OnDrainModeChange(CustomEvent customEvent)
	{
		// A new combo started during a finish sequence cuts that sequence off first.
		// StopAllAnimations also clears isDrainComboVisible, so ShowDrainCombo does not return
		// early.
		if (GameGlobalVariables.LevelStats.DRAIN_COMBO_ACTIVE)
		{
			if (drainComboFinishSequence)
			{
				StopAllAnimations();
			}
			Init();
			ShowDrainCombo();
		}
		else
		{
			// During a finish sequence, hiding is left to the HideDrainCombo call the sequence has
			// already scheduled.
			if (!drainComboFinishSequence)
			{
				HideDrainCombo();
			}
		}
	}

	private void OnDrainMultiplierChange(CustomEvent customEvent)
	{
		if (!drainComboFinishSequence && isDrainComboVisible)
		{
			// The label pops to 1.6 times its size over about 0.133 s. At that moment the callback
			// sets the new text and shrinks it back over about 0.067 s. The sounds play only when
			// the multiplier is above its initial value.
			TweenScale.Begin(this.multiplier.gameObject, MULTIPLIER_UPDATE_DURATION / 1.5f, multiplierOrgScale * 1.6f);
			Garravel.Scheduler.Instance.Schedule(() =>
				{
					if (GameGlobalVariables.LevelStats.DRAIN_COMBO_MULTIPLIER > GamePlay.Score.DRAIN_COMBO_MULTIPLIER_INIT_VALUE)
					{
						SoundObjectsSelection.getPlayerUnisexSoundObject().playSound(SoundParams.createSoundParamsForOverride("comboIncrease", "oComboIncrease", 1));
						SoundObjectsSelection.getPlayerExactSexObject().playSoundIncludingDelay(SoundParams.createSoundParamsForOverride("pKillInCombo", "oComboIncrease", 0), GameGlobalVariables.Sounds.Random.CHANCE);//kill sound
					}
					multiplier.text = "x" + GameGlobalVariables.LevelStats.DRAIN_COMBO_MULTIPLIER;
					TweenScale.Begin(this.multiplier.gameObject, MULTIPLIER_UPDATE_DURATION / 3f, this.multiplierOrgScale);
				}, MULTIPLIER_UPDATE_DURATION / 1.5f, myTag);
			// A multiplier increase refills the timer bar at once.
			timerBar.fillAmount = 1;
		}
	}

	private void OnDrainScoreChange(CustomEvent customEvent)
	{
		if (!drainComboFinishSequence && isDrainComboVisible)
		{
			// A score that rounds to zero shows an empty label; 0.4 clears it, while 0.6 tweens
			// the label to 0.6.
			if (Mathf.Round(GameGlobalVariables.LevelStats.DRAIN_SCORE) != 0)
			{
				Garravel.Tweening.TweenNumbers.Begin(this.drainScoreLabel, GameGlobalVariables.LevelStats.DRAIN_SCORE, SCORE_UPDATE_DURATION);
			}
			else
			{
				drainScoreLabel.text = string.Empty;
			}
		}
	}

	private void OnTotalScoreChange(CustomEvent customEvent)
	{
		if (!drainComboFinishSequence)
		{
			UpdateTotalScore();
		}
		else
		{
			totalScoreWasChanged = true;
		}
	}

	private void OnPlayerWinOrLoose(CustomEvent customEvent)
	{
		// A win or loss forces the timer to zero and finishes the combo immediately.
		if (GameGlobalVariables.LevelStats.DRAIN_COMBO_ACTIVE)
		{
			GameGlobalVariables.LevelStats.DRAIN_TIME = 0f;
			timerBar.fillAmount = 0;
			FinishDrainCombo();
		}
	}

	private void Init()
	{
		SoundObjectsSelection.getPlayerUnisexSoundObject().playSound(SoundParams.getDefaultWithSoundType("comboStart"));

		drainComboFinishSequence = false;
		timerBar.fillAmount = 1;
	}

	private void ShowDrainCombo()
	{
		// Does nothing while already shown. Otherwise it clears any running tweens and scheduled
		// steps, and flushes a deferred total score first.
		if (isDrainComboVisible)
		{
			return;
		}
		StopAllAnimations();
		drainComboFinishSequence = false;
		if (totalScoreWasChanged)
		{
			UpdateTotalScore();
		}
		isDrainComboVisible = true;
		// Alpha is set to 0 before activating the panel, so the fade starts from fully
		// transparent.
		uiPanel.alpha = 0;
		this.uiPanel.gameObject.SetActive(true);
		TweenAlpha.Begin(this.uiPanel.gameObject, FADE_IN_OUT_DURATION, 1f);

		int drainScore = Mathf.RoundToInt(GameGlobalVariables.LevelStats.DRAIN_SCORE);
		this.multiplier.text = "x" + GameGlobalVariables.LevelStats.DRAIN_COMBO_MULTIPLIER;
		this.drainScoreLabel.text = drainScore != 0 ? drainScore.ToString() : string.Empty;
	}

	private void HideDrainCombo()
	{
		if (!isDrainComboVisible)
		{
			return;
		}
		// Clears the finish flag as well, so total score events update the counter directly again.
		drainComboFinishSequence = false;
		isDrainComboVisible = false;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(this.uiPanel.gameObject, FADE_IN_OUT_DURATION, 0f);
		// Added as a one-shot delegate, so the panel is deactivated only after this fade-out and
		// not after later tweens.
		EventDelegate.Add(tweenAlpha.onFinished, () =>
			{
				this.uiPanel.gameObject.SetActive(false);
			}, true);
	}

	private void FinishDrainCombo()
	{
		// With a nonzero score, the label grows to 1.6 times its size over 0.2 s, shrinks over 0.1
		// s, and then waits. At 0.7 s it counts down to 0 over 0.3 s and flushes any deferred
		// total score, and HideDrainCombo runs at 1.0 s. A zero score plays the fail sounds and
		// hides the panel at once.
		drainComboFinishSequence = true;
		int drainScore = Mathf.RoundToInt(GameGlobalVariables.LevelStats.FinalizeDrainComboAndGetFinalComboScore());
		this.drainScoreLabel.text = drainScore != 0 ? drainScore.ToString() : string.Empty;
		if (drainScore != 0)
		{
			SoundObjectsSelection.getPlayerUnisexSoundObject().playSound(SoundParams.getDefaultWithSoundType("comboSucessfull"));
			TweenScale.Begin(this.drainScoreLabel.gameObject, SCORE_UPDATE_DURATION, this.drainScoreOrgScale * 1.6f);
			Garravel.Scheduler.Instance.Schedule(() =>
				{
					TweenScale.Begin(this.drainScoreLabel.gameObject, SCORE_UPDATE_DURATION * 0.5f, this.drainScoreOrgScale);
					Garravel.Scheduler.Instance.Schedule(() =>
						{
							Garravel.Tweening.TweenNumbers.Begin(this.drainScoreLabel, 0, FADE_IN_OUT_DURATION);
							if (totalScoreWasChanged)
							{
								UpdateTotalScore();
							}
						}, 0.5f, myTag);
					Garravel.Scheduler.Instance.Schedule(HideDrainCombo, 0.8f, myTag);//drain score disappear delay
				}, SCORE_UPDATE_DURATION, myTag);
		}
		else
		{
			SoundObjectsSelection.getPlayerUnisexSoundObject().playSound(SoundParams.createSoundParamsForOverride("comboFail", "oComboFail", 1));
			SoundObjectsSelection.getPlayerExactSexObject().playSoundIncludingDelay(SoundParams.createSoundParamsForOverride("pComboNegative", "oComboFail", 0), GameGlobalVariables.Sounds.Random.CHANCE);
			HideDrainCombo();
		}
	}

	private void UpdateTotalScore()
	{
		// The counter tweens to the score rounded up (12.2 shows as 13), starts the bolt flash,
		// and notifies the star bar.
		totalScoreWasChanged = false;
		animateBoolt = true;
		Garravel.Tweening.TweenNumbers.Begin(totalScoreLabel, Mathf.Ceil(GameGlobalVariables.LevelStats.SCORE), FADE_IN_OUT_DURATION);
		GameGlobalEventDispatcher.Instance.dispatchEvent(EVENT_TOTAL_SCORE_COUNTER_WAS_CHANGED);
	}

	private void StopAllAnimations()
	{
		// Covers the panel fade as well as the combo labels.
		Garravel.Tweening.TweenUtils.StopAllUITweens(uiPanel.gameObject, true);
		StopAllComboAnimations();
	}

	private void StopAllComboAnimations()
	{
		// Resets both flags and cancels every tagged step, including a pending delayed
		// HideDrainCombo.
		isDrainComboVisible = false;
		drainComboFinishSequence = false;
		Garravel.Tweening.TweenUtils.StopAllUITweens(multiplier.gameObject, true);
		Garravel.Tweening.TweenUtils.StopAllUITweens(drainScoreLabel.gameObject, true);
		Garravel.Scheduler.Instance.UnscheduleAllForTag(myTag);
	}
}
