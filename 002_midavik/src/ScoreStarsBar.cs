/*
 * Shows progress toward the level's star score thresholds, with one ScoreSingleStar per threshold
 * and only the current star's bar filling. Total-score UI events from ScoreMultiplierBar call
 * UpdateStar, which works out the fill fraction within the current threshold range and starts a
 * coroutine. Update moves the fill toward that target while the coroutine waits. If the threshold
 * was reached, the coroutine then plays the unlock animation, moves to the next star and checks
 * again. Only one coroutine runs at a time; events that arrive meanwhile set a flag so the latest
 * score is applied afterwards.
 */
using UnityEngine;
using System.Collections;

public class ScoreStarsBar : MonoBehaviour
{
	/// <summary>
	/// Measured in fill units per second, so an empty bar fills completely in 0.5 s.
	/// </summary>
	private const float BAR_FILLING_SPEED = 2f;
	private const float ACTIVE_INACTIVE_SWITCH_DURATION = 0.2f;

	public ScoreSingleStar[] stars;

	/// <summary>
	/// Index of the star being filled. It equals stars.Length once all stars are unlocked, and
	/// after that UpdateStar does nothing.
	/// </summary>
	private int currentStar;
	private float currentStarTargetFill;
	private bool updateCurrentStarFill;
	private bool animationInProgress;
	private bool catchedChangesDuringAnimation;

	private void Awake()
	{
		// Exactly one star per threshold is required; otherwise the component logs an error and
		// disables itself.
		if (stars == null || stars.Length != GameGlobalVariables.LevelStats.STARS_SCORE_THRESHOLD.Length)
		{
			Debug.LogError("ScoreStarsBar: mising or invalid setup.");
			this.enabled = false;
			return;
		}
		for (int i = 0, count = stars.Length; i < count; i++)
		{
			ScoreSingleStar currentStar = stars[i];
			currentStar.fillBar.fillAmount = 0;
			currentStar.fillBarActive.fillAmount = 0;
			currentStar.star.enabled = false;
			currentStar.valueLabel.enabled = false;
		}
		// Only the first star's threshold label is visible at first, and each unlock reveals the
		// next one.
		stars[0].valueLabel.enabled = true;
	}

	private void Start()
	{
		float lowerLimit = 0;
		for (int i = 0, count = stars.Length; i < count; i++)
		{
			float upperLimit = GameGlobalVariables.LevelStats.STARS_SCORE_THRESHOLD[i];
			ScoreSingleStar currentStar = stars[i];
			// Each label shows its threshold, but never less than the previous one; thresholds of
			// 100 and 80 give labels 100 and 100.
			currentStar.valueLabel.text = Mathf.Round(Mathf.Max(lowerLimit, upperLimit)).ToString();
			lowerLimit = upperLimit;
		}
	}

	private void Update()
	{
		if (updateCurrentStarFill)
		{
			ScoreSingleStar currentStar = stars[this.currentStar];
			float currentFill = currentStar.fillBar.fillAmount;
			// If the target is below the current fill, the first frame already passes it and the
			// bar snaps down to the target.
			currentFill += Time.smoothDeltaTime * BAR_FILLING_SPEED;
			if (currentFill >= currentStarTargetFill)
			{
				currentFill = currentStarTargetFill;
				updateCurrentStarFill = false;
			}
			currentStar.fillBar.fillAmount = currentFill;
			// Both bars are kept at the same fill so the crossfade between them does not jump.
			currentStar.fillBarActive.fillAmount = currentFill;
		}
	}

	private void OnEnable()
	{
		GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
		dispatcher.addEventListener(ScoreMultiplierBar.EVENT_TOTAL_SCORE_COUNTER_WAS_CHANGED, OnTotalScoreUIChange);

		//check if player has score left from previous play if he returns before dies
		if (GameGlobalVariables.LevelStats.SCORE > 0)
		{
			OnTotalScoreUIChange(null);
		}
	}

	private void OnDisable()
	{
		GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
		if (dispatcher)
		{
			dispatcher.removeEventListener(ScoreMultiplierBar.EVENT_TOTAL_SCORE_COUNTER_WAS_CHANGED, OnTotalScoreUIChange);
		}
	}

	private void OnTotalScoreUIChange(CustomEvent customEvent)
	{
		UpdateStar();
	}

	private void UpdateStar()
	{
		if (currentStar >= stars.Length)
		{
			return;
		}

		if (animationInProgress)
		{
			catchedChangesDuringAnimation = true;
			return;
		}

		// Progress is measured within the range from the previous threshold to the current one.
		// With thresholds 100 and 250, currentStar 1 and a score of 175, the fill is (175 - 100) /
		// 150 = 0.5. A range of zero or less counts as full.
		float scoreLowerLimit = currentStar > 0 ? GameGlobalVariables.LevelStats.STARS_SCORE_THRESHOLD[currentStar - 1] : 0;
		float scoreUpperLimit = GameGlobalVariables.LevelStats.STARS_SCORE_THRESHOLD[currentStar];
		float scoreRange = scoreUpperLimit - scoreLowerLimit;
		float currentScore = GameGlobalVariables.LevelStats.SCORE;

		ScoreSingleStar starControl = stars[this.currentStar];
		float prevStarProgress = starControl.fillBar.fillAmount;
		float newStarProgress = scoreRange > float.Epsilon ? Mathf.Clamp01((currentScore - scoreLowerLimit) / scoreRange) : 1;
		bool changeToStarProgress = prevStarProgress != newStarProgress;
		// Reaching the threshold triggers the unlock even when the fill is already at the target.
		bool animateUnlockStar = currentScore >= scoreUpperLimit;

		if (changeToStarProgress || animateUnlockStar)
		{
			animationInProgress = true;
			StartCoroutine(UpdateStarCoroutine(newStarProgress, animateUnlockStar));
		}
	}

	private IEnumerator UpdateStarCoroutine(float newStarProgress, bool starUnlocked)
	{
		ScoreSingleStar star = stars[this.currentStar];
		GameObject currentStarFillBarGo = star.fillBar.gameObject;
		GameObject currentStarActiveFillBarGo = star.fillBarActive.gameObject;

		// The active bar fades in over the inactive one while filling, and the two swap back
		// afterwards.
		TweenAlpha.Begin(currentStarFillBarGo, ACTIVE_INACTIVE_SWITCH_DURATION, 0f);
		TweenAlpha.Begin(currentStarActiveFillBarGo, ACTIVE_INACTIVE_SWITCH_DURATION, 1f);

		currentStarTargetFill = newStarProgress;
		updateCurrentStarFill = true;

		while (updateCurrentStarFill)
		{
			yield return null;
		}

		TweenAlpha.Begin(currentStarFillBarGo, ACTIVE_INACTIVE_SWITCH_DURATION, 1f);
		TweenAlpha.Begin(currentStarActiveFillBarGo, ACTIVE_INACTIVE_SWITCH_DURATION, 0f);

		// Without an unlock the lock is released, and any change caught during the animation is
		// re-evaluated.
		if (!starUnlocked)
		{
			animationInProgress = false;
			if (catchedChangesDuringAnimation)
			{
				UpdateStar();
			}
			yield break;
		}

		star.star.enabled = true;
		NGUITools.PlaySound(star.achivedAudioClip);
		SoundObjectsSelection.getPlayerExactSexObject().playSound(SoundParams.getDefaultWithSoundType(SoundNames.parseStarsCountToSoundName(this.currentStar)));
		// Stopped and rewound so the unlock animation always plays from its start.
		star.starUnlockAnimation.Stop();
		star.starUnlockAnimation.Rewind();
		star.starUnlockAnimation.Play();
		while (star.starUnlockAnimation.isPlaying)
		{
			yield return null;
		}

		TweenAlpha.Begin(star.valueLabel.gameObject, ACTIVE_INACTIVE_SWITCH_DURATION, 0f);

		// Advances to the next star and fades in its threshold label, if any star is left.
		if (++this.currentStar < stars.Length)
		{
			ScoreSingleStar nextStar = stars[this.currentStar];
			nextStar.valueLabel.alpha = 0;
			nextStar.valueLabel.enabled = true;

			TweenAlpha.Begin(nextStar.valueLabel.gameObject, ACTIVE_INACTIVE_SWITCH_DURATION, 1f);
		}

		animationInProgress = false;

		// Checks again, because the score may already be past the next threshold as well, which
		// unlocks stars one after another.
		UpdateStar();
	}
}
