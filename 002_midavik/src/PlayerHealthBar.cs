/*
 * Keeps the player's life and shield HUD bars, their numeric labels, divider strips and a low-life
 * overlay in step with global player stats. While enabled it listens for four dispatcher events,
 * and each handler rereads the current and maximum values from the global stats and passes them to
 * UpdateValueBar; the maximum-change handlers also rebuild the divider strips. A gain animates the
 * value bar upward, while a loss drops the value bar at once and lets a separate change bar shrink
 * after it, both advanced in LateUpdate through HealthBarUtils. Handlers ignore events until Start
 * has succeeded, which LateUpdate retries every frame.
 */
using System.Text;
using UnityEngine;
using Garravel;
using static GamePlay;


public class PlayerHealthBar : MonoBehaviour
{
    private const float LOW_LIFE_OVERLAY_FADE_IN_OUT_DURATION = 0.3f;
    private const float CHANGE_BAR_FILLING_DELAY = 0f;
    /// <summary>
    /// Hysteresis for the overlay: it switches on at or below a quarter of the maximum and only
    /// switches off at or above a third, so with a maximum of 100 it turns on at 25 and stays on
    /// until 33, and a value hovering near one threshold does not make it flicker.
    /// </summary>
    private const float LOW_HEALTH_WARN_ON_LEVEL = 0.25f;
    private const float LOW_HEALTH_WARN_OFF_LEVEL = 0.33f;
    private const float REFILL_MARKER_FADE_IN_OUT_DURATION = 0.1f;
    private const float REGEN_NUMERIC_VALUE_INDICATOR_FADE_IN_OUT_DURATION = 0.1f;
    private const float REGEN_NUMERIC_VALUE_INDICATOR_VISIBLE_DURATION = 0.5f;

    public UISprite shieldChange;
    public UISprite shieldValue;
    public UISprite shieldSampleThinStrip;
    public UISprite shieldSampleThickStrip;
    public UISprite lifeRegenerationMarker;
    public UISprite shieldRegenerationMarker;
    public UILabel shieldNumericValue;
    public UILabel shieldRegenerationNumericValue;
    /// <summary>
    /// Local positions between which the shield divider strips are laid out; the life pair below
    /// does the same for the life bar.
    /// </summary>
    public Vector2 shieldStripsBegin;
    public Vector2 shieldStripsEnd;

    public UISprite lifeChange;
    public UISprite lifeValue;
    public UISprite lifeSampleThinStirp;
    public UISprite lifeSampleThickStrip;
    public UILabel lifeNumvericValue;
    public Vector2 lifeStripsBegin;
    public Vector2 lifeStripsEnd;

    public GameObject lowLifeOverlay;

    private Transform lifeStripsContainer;
    private Transform shieldStripsContainer;

    /// <summary>
    /// Shield value seen on the previous shield event, used to work out how many whole points were
    /// regained.
    /// </summary>
    private float lastShieldValue;

    /// <summary>
    /// The two Change progresses drive the trailing bars that shrink after a loss; the other two
    /// drive the value bars that grow after a gain.
    /// </summary>
    private readonly HealthBarUtils.AnimationProgress shieldChangeAnimationProgress = new HealthBarUtils.AnimationProgress();
    private readonly HealthBarUtils.AnimationProgress lifeChangeAnimationProgress = new HealthBarUtils.AnimationProgress();
    private readonly HealthBarUtils.AnimationProgress shieldAnimationProgress = new HealthBarUtils.AnimationProgress();
    private readonly HealthBarUtils.AnimationProgress lifeAnimationProgress = new HealthBarUtils.AnimationProgress();

    private bool lowLifeWarning; // warning is off if false

    /// <summary>
    /// Scheduler tag for the regeneration marker fade-outs, so OnDisable can cancel all of them at
    /// once.
    /// </summary>
    private readonly object myTag = new object();
    private readonly StringBuilder stringBuilder = new StringBuilder(64);

    /// <summary>
    /// Set once Start has done its initial setup; every event handler returns early until then.
    /// </summary>
    private bool started;

    // Initializing.
    void Awake()
    {
        // Strips are parented under the value sprites so they move with the bars, and kept in
        // their own containers so GenerateStrips can clear them without touching anything else.
        lifeStripsContainer = new GameObject("__lifeStripsContainer").transform;
        shieldStripsContainer = new GameObject("__shieldStripsContainer").transform;
        TransformExtension.SetParentWithoutLoosingLocalTransforms(lifeStripsContainer, lifeValue.transform);
        TransformExtension.SetParentWithoutLoosingLocalTransforms(shieldStripsContainer, shieldValue.transform);

        // The sample strips are only templates: GenerateStrips clones them and activates each
        // clone.
        lifeSampleThinStirp.gameObject.SetActive(false);
        lifeSampleThickStrip.gameObject.SetActive(false);
        shieldSampleThinStrip.gameObject.SetActive(false);
        shieldSampleThickStrip.gameObject.SetActive(false);
        // The shield regeneration label appears only when this setting is nonzero; it starts
        // transparent and empty until a shield gain fills it.
        shieldRegenerationNumericValue.gameObject.SetActive(GamePlay.Score.UI_DISPLAY_SHIELD_REGENERATION_VALUE != 0);

        if (lowLifeOverlay != null)
        {
            lowLifeOverlay.SetActive(false);
        }

        shieldRegenerationMarker.alpha = 0f;
        lifeRegenerationMarker.alpha = 0f;

        shieldRegenerationNumericValue.alpha = 0f;
        shieldRegenerationNumericValue.text = string.Empty;
    }

    void OnDestroy()
    {
        // The strip containers are separate objects created in Awake, so they are destroyed here
        // along with their cloned strips.
        if (lifeStripsContainer != null)
        {
            lifeStripsContainer.DestroyAllChilds();
            Destroy(lifeStripsContainer.gameObject);
            lifeStripsContainer = null;
        }

        if (shieldStripsContainer != null)
        {
            shieldStripsContainer.DestroyAllChilds();
            Destroy(shieldStripsContainer.gameObject);
            shieldStripsContainer = null;
        }
    }

    // First activation.
    void Start()
    {
        // Setup waits until play has been clicked and no loading screen is shown; until then
        // LateUpdate keeps calling Start.
        if (GameGlobalVariables.PLAY_CLICKED && !Main.showLoading)
        {
            // started must be true before the calls below, since both handlers return at once
            // otherwise; passing null works because neither handler reads the event.
            started = true;
            OnPlayerMaxEnergyChange(null);
            OnPlayerMaxShieldChange(null);
        }
    }

    void LateUpdate()
    {
        if (!started)
        {
            Start();
        }

        HealthBarUtils.AnimateChange(shieldChangeAnimationProgress, shieldChange);
        HealthBarUtils.AnimateChange(lifeChangeAnimationProgress, lifeChange);
        HealthBarUtils.AnimateChange(shieldAnimationProgress, shieldValue);
        HealthBarUtils.AnimateChange(lifeAnimationProgress, lifeValue);

        // The change bar is never allowed below the value bar, so while the value bar animates
        // upward after a gain the change bar is pushed along with it.
        if (shieldChange.fillAmount < shieldValue.fillAmount)
        {
            shieldChange.fillAmount = shieldValue.fillAmount;
        }
        if (lifeChange.fillAmount < lifeValue.fillAmount)
        {
            lifeChange.fillAmount = lifeValue.fillAmount;
        }
    }

    void OnEnable()
    {
        GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
        dispatcher.addEventListener("playerEnergyWasChanged", this.OnPlayerEnergyChange);
        dispatcher.addEventListener("playerShieldWasChanged", this.OnPlayerShieldChange);
        dispatcher.addEventListener("playerMaxEnergyWasChanged", this.OnPlayerMaxEnergyChange);
        dispatcher.addEventListener("playerMaxShieldWasChanged", this.OnPlayerMaxShieldChange);

        Scheduler.Instance.Required();
    }

    void OnDisable()
    {
        GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
        // The dispatcher may already be destroyed when this runs during teardown, hence the check
        // before removing listeners.
        if (dispatcher)
        {
            dispatcher.removeEventListener("playerEnergyWasChanged", this.OnPlayerEnergyChange);
            dispatcher.removeEventListener("playerShieldWasChanged", this.OnPlayerShieldChange);
            dispatcher.removeEventListener("playerMaxEnergyWasChanged", this.OnPlayerMaxEnergyChange);
            dispatcher.removeEventListener("playerMaxShieldWasChanged", this.OnPlayerMaxShieldChange);
        }

        // Cancels pending marker fade-outs and the delayed fade-out of the regeneration label,
        // which is scheduled with the label itself as tag.
        Scheduler.Instance.UnscheduleAllForTag(myTag);
        Scheduler.Instance.UnscheduleAllForTag(shieldRegenerationNumericValue);
    }

    void OnPlayerEnergyChange(CustomEvent customEvent)
    {
        if (!started)
        {
            return;
        }

        float value = GameGlobalVariables.LevelStats.ENERGY;
        float maxValue = GameGlobalVariables.LevelStats.MAX_ENERGY;
        UpdateValueBar(value, maxValue,
            lifeValue, lifeRegenerationMarker, lifeNumvericValue, lifeChange,
            lifeAnimationProgress, lifeChangeAnimationProgress
        );
        CheckAndSwitchLowLifeWarn(value, maxValue);
    }

    void OnPlayerMaxEnergyChange(CustomEvent customEvent)
    {
        if (!started)
        {
            return;
        }

        float value = GameGlobalVariables.LevelStats.ENERGY;
        float maxValue = GameGlobalVariables.LevelStats.MAX_ENERGY;
        float healthStripThinDivider = GamePlay.Score.UI_HEALTH_BAR_SMALL_SEPARATOR;
        int healthStripThickModul = GamePlay.Score.UI_HEALTH_BAR_BIG_SEPARATOR;
        // Passing null progresses makes UpdateValueBar set both bars straight to the new fraction
        // without animation.
        UpdateValueBar(value, maxValue,
            lifeValue, lifeRegenerationMarker, lifeNumvericValue, lifeChange,
            null, null
        );
        CheckAndSwitchLowLifeWarn(value, maxValue);
        GenerateStrips(lifeStripsContainer, lifeSampleThinStirp, lifeSampleThickStrip,
                lifeStripsBegin, lifeStripsEnd,
                healthStripThinDivider, healthStripThickModul, maxValue
        );
    }

    void OnPlayerShieldChange(CustomEvent customEvent)
    {
        if (!started)
        {
            return;
        }

        float value = GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER;
        float maxValue = GameGlobalVariables.Shield.MAX_SHIELD;
        UpdateValueBar(value, maxValue,
            shieldValue, shieldRegenerationMarker, shieldNumericValue, shieldChange,
            shieldAnimationProgress, shieldChangeAnimationProgress
        );

        // A number is shown only when the whole part of the shield rises: 12.7 to 15.2 gives
        // floors 12 and 15 and the label reads +3, while a rise within one point shows nothing.
        if (Mathf.Floor(lastShieldValue) < Mathf.Floor(value)
            && GameGlobalVariables.Regen.SHIELD_REGEN_ENABLED
            && GamePlay.Score.UI_DISPLAY_SHIELD_REGENERATION_VALUE != 0)
        {
            int regen = Mathf.FloorToInt(value) - Mathf.FloorToInt(lastShieldValue);

            stringBuilder.Remove(0, stringBuilder.Length);
            stringBuilder.Append('+');
            stringBuilder.Append(regen);

            shieldRegenerationNumericValue.text = stringBuilder.ToString();

            TweenAlpha.Begin(shieldRegenerationNumericValue.gameObject, REGEN_NUMERIC_VALUE_INDICATOR_FADE_IN_OUT_DURATION, 1f);
            // A fade-out still pending from an earlier gain is cancelled first, so repeated gains
            // keep the label visible; the new fade-out starts 0.1 × 2 + 0.5 = 0.7 s later.
            Scheduler.Instance.UnscheduleAllForTag(shieldRegenerationNumericValue);
            Scheduler.Instance.Schedule(() => TweenAlpha.Begin(shieldRegenerationNumericValue.gameObject, REGEN_NUMERIC_VALUE_INDICATOR_FADE_IN_OUT_DURATION, 0f),
                REGEN_NUMERIC_VALUE_INDICATOR_FADE_IN_OUT_DURATION * 2f + REGEN_NUMERIC_VALUE_INDICATOR_VISIBLE_DURATION, shieldRegenerationNumericValue);
        }

        // Stored after the comparison so the next shield event compares against this value.
        lastShieldValue = value;
    }

    void OnPlayerMaxShieldChange(CustomEvent customEvent)
    {
        if (!started)
        {
            return;
        }

        float value = GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER;
        float maxValue = GameGlobalVariables.Shield.MAX_SHIELD;
        float shieldStripThinDivider = GamePlay.Score.UI_SHIELD_BAR_SMALL_SEPARATOR;
        int shieldStripThickModul = GamePlay.Score.UI_SHIELD_BAR_BIG_SEPARATOR;

        // Resetting the baseline here keeps a change of maximum from being shown as regenerated
        // shield on the next shield event.
        lastShieldValue = value;
        UpdateValueBar(value, maxValue,
            shieldValue, shieldRegenerationMarker, shieldNumericValue, shieldChange,
            null, null
        );
        // Strips are rebuilt because their spacing depends on the maximum.
        GenerateStrips(shieldStripsContainer, shieldSampleThinStrip, shieldSampleThickStrip,
                shieldStripsBegin, shieldStripsEnd,
                shieldStripThinDivider, shieldStripThickModul, GameGlobalVariables.Shield.MAX_SHIELD
        );
    }

    void CheckAndSwitchLowLifeWarn(float value, float maxValue)
    {
        if (lowLifeOverlay == null)
        {
            return;
        }

        // Both values are floored as the label shows them, and a maximum below 1 divides by 1
        // instead, so a maximum of 0 causes no division by zero.
        value = Mathf.Floor(value);
        maxValue = Mathf.Floor(maxValue);

        float factor = value / Mathf.Max(1f, maxValue);

        if (lowLifeWarning)
        {
            if (factor >= LOW_HEALTH_WARN_OFF_LEVEL)
            {
                lowLifeWarning = false;
                var tween = TweenAlpha.Begin(lowLifeOverlay, LOW_LIFE_OVERLAY_FADE_IN_OUT_DURATION, 0f);
                // The overlay is deactivated only once the fade-out finishes, so it stays visible
                // while fading.
                EventDelegate.Add(tween.onFinished,
                () =>
                {
                    lowLifeOverlay.SetActive(false);
                }, true);
            }
        }
        else if (factor <= LOW_HEALTH_WARN_ON_LEVEL)
        {
            lowLifeWarning = true;
            lowLifeOverlay.SetActive(true);
            var tween = TweenAlpha.Begin(lowLifeOverlay, LOW_LIFE_OVERLAY_FADE_IN_OUT_DURATION, 1f);
            // Clearing onFinished drops a deactivation still attached from an interrupted
            // fade-out, which would otherwise hide the overlay right after this fade-in.
            tween.onFinished.Clear();
        }
    }

    void UpdateValueBar(float value, float maxValue, UISprite valueBar, UISprite regenerationMarker,
        UILabel numericValue, UISprite changeBar,
        HealthBarUtils.AnimationProgress valueAnimationProgress,
        HealthBarUtils.AnimationProgress changeAnimationProgress)
    {
        // Example: value 37.8 and maximum 120.4 floor to 37 and 120, the label reads 37/120 and
        // the fraction is about 0.308; a negative maximum becomes 0, which gives fraction 0.
        value = Mathf.Floor(value);
        maxValue = Mathf.Floor(maxValue);

        maxValue = Mathf.Max(0f, maxValue);
        value = Mathf.Clamp(value, 0f, maxValue);

        float factor = maxValue > 0f ? value / maxValue : 0f;

        // Update label.
        stringBuilder.Remove(0, stringBuilder.Length);
        stringBuilder.Append((int)value);
        stringBuilder.Append('/');
        stringBuilder.Append((int)maxValue);
        numericValue.text = stringBuilder.ToString();

        // Update value bar.
        if (valueAnimationProgress != null && valueBar.fillAmount < factor)
        {
            HealthBarUtils.StartChangeAnimation(valueAnimationProgress, valueBar.fillAmount, factor);
            HealthBarUtils.StopChangeAnimation(changeAnimationProgress);

            if (regenerationMarker != null)
            {
                TweenAlpha.Begin(regenerationMarker.gameObject, REFILL_MARKER_FADE_IN_OUT_DURATION, 1f);
                float totalTime = valueAnimationProgress.totalTime;
                // The marker fade-out is timed to end together with the fill animation, and tagged
                // with myTag so OnDisable cancels it.
                Scheduler.Instance.Schedule(() => TweenAlpha.Begin(regenerationMarker.gameObject, REFILL_MARKER_FADE_IN_OUT_DURATION, 0f), totalTime - REFILL_MARKER_FADE_IN_OUT_DURATION, myTag);
            }
        }
        else
        {
            if (valueAnimationProgress != null)
            {
                HealthBarUtils.StopChangeAnimation(valueAnimationProgress);
            }
            // A loss, or any update without animation, sets the value bar immediately.
            valueBar.fillAmount = factor;

            // On a loss the change bar keeps its old fill and shrinks toward the new fraction,
            // showing how much was lost.
            if (changeAnimationProgress != null && changeBar.fillAmount > factor)
            {
                HealthBarUtils.StartChangeAnimation(changeAnimationProgress, changeBar.fillAmount, factor);
            }
            else
            {
                if (changeAnimationProgress != null)
                {
                    HealthBarUtils.StopChangeAnimation(changeAnimationProgress);
                }
                // Otherwise the change bar jumps straight to the fraction too.
                changeBar.fillAmount = factor;
            }
        }
    }

    void GenerateStrips(Transform container, UISprite thinStripSample, UISprite thickStripSample, Vector2 from, Vector2 to,
            float thinDividerValue, int thickModul, float maxValue)
    {
        // Previous strips are removed first, since this runs again on every maximum change.
        container.DestroyAllChilds();

        Vector2 distance = to - from;
        // Spacing as a fraction of the bar: a divider of 10 with maximum 100 gives 0.1, placing
        // strips at 0.1, 0.2 and so on while below 1, and with thickModul 5 the fifth strip, at
        // 0.5, uses the thick sample.
        float thinDividerPercValue = Mathf.Abs(thinDividerValue / maxValue);

        // The step is kept at 0.01 or more, which limits the strip count to about a hundred.
        if (thinDividerPercValue <= 0.01f)
        {
            Debug.LogWarning("To many dividers on plyaer health bar.");
            thinDividerPercValue = 0.01f;
        }

        float i;
        int j;
        for (i = thinDividerPercValue, j = 1; i < 1f; i+= thinDividerPercValue, j++)
        {
            GameObject clone = GameObjectFactory.InstantiateWithDebug(j % thickModul == 0 ? thickStripSample.gameObject : thinStripSample.gameObject) as GameObject;
            Transform cloneTransform = clone.transform;
            cloneTransform.SetParentWithoutLoosingLocalTransforms(container);
            // Position is linear between from and to, so i is the strip's fraction of the bar
            // length.
            cloneTransform.localPosition = from + distance * i;
            clone.SetActive(true);
            UISprite sprite = clone.GetComponent<UISprite>();
            sprite.transform.RoundLocalPositionTo(2f);
        }
    }
}
