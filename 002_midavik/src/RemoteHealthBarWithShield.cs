/*
 * Draws a health bar with an optional shield bar above it, using sprite fill amounts from 0 to 1.
 * UpdateHealthBar takes current and maximum health and shield, rebuilds the tick stripes when a
 * maximum changes, and moves two sprites per bar: a value sprite and a trailing change sprite. A
 * drop snaps the value down and animates the change sprite after it. A rise snaps the change
 * sprite and animates the value up while a regen marker flashes. A per-frame timer runs
 * correctLifeAndShieldChangeBar until all four animations stop. When health and shield both reach
 * zero, the bar is marked destroyed, hides and ignores later updates and Show calls.
 */
using UnityEngine;
using Garravel;

public class RemoteHealthBarWithShield : IRemoteHealthBar
{
    /// <summary>
    /// Assigned from outside; Awake sets its alpha, so it must be set before Awake runs.
    /// </summary>
    public UISprite shieldBackground;

    private Transform _root;
    private Transform _stripesRoot;
    private UISprite _lifeChange;
    private UISprite _lifeChangeDrain;
    private UISprite _lifeChangeHighlight;
    private UISprite _shieldChange;
    private UISprite _lifeValue;
    private UISprite _shieldValue;
    private GameObject _lifeRegenMarker;
    private GameObject _shieldRegenMarker;
    /// <summary>
    /// Last values passed to UpdateHealthBar; countShield returns the shield value.
    /// </summary>
    public int _currentShield;
    public int _currentHp;
    /// <summary>
    /// Non-null only while the per-frame animation timer exists.
    /// </summary>
    private FTimer _updateLifeChangeBarTimer;
    private bool _destroyed;
    private bool shieldBarVisible;
    private GameObject mStripPattern;
    private GameObject mStripPatternBig;
    private Transform mHealthContainer;
    private Transform mShieldContainer;
    /// <summary>
    /// Instantiated stripe sprites; null when a maximum gives fewer than one stripe.
    /// </summary>
    private UISprite[] _hpStripes;
    private UISprite[] _shieldStripes;
    /// <summary>
    /// Cached maxima compared on each update to decide whether the stripes must be rebuilt.
    /// </summary>
    private int mMaxShield;
    private int mMaxHealth;

    /// <summary>
    /// An object used only as a scheduler tag, so UnscheduleAllForTag can cancel the shield fade
    /// callbacks this bar scheduled.
    /// </summary>
    private object myTag = new object();
    /// <summary>
    /// Stays true until the first update, so that call always builds the stripes and sets the
    /// initial shield visibility.
    /// </summary>
    private bool _initStripes = true;
    private const float _CHANGE_BAR_FILLING_TIME = 1f;

    private const float REGEN_MARKER_FADE_IN_OUT_DURATION = 0.1f;

    /// <summary>
    /// The change pair animates the trailing sprites down after a loss; the value pair animates the
    /// value sprites up after a gain.
    /// </summary>
    private HealthBarUtils.AnimationProgress shieldChangeAnimationProgress = new HealthBarUtils.AnimationProgress();
    private HealthBarUtils.AnimationProgress healthChangeAnimationProgress = new HealthBarUtils.AnimationProgress();
    private HealthBarUtils.AnimationProgress shieldValueAnimationProgress = new HealthBarUtils.AnimationProgress();
    private HealthBarUtils.AnimationProgress healthValueAnimationProgress = new HealthBarUtils.AnimationProgress();

    void Awake()
    {
        // Every child is found by name, so the prefab hierarchy must contain each one. The stripe
        // patterns are deactivated because they only serve as templates to clone.
        _root = transform.Find("Health bar");
        _stripesRoot = _root.Find("Stripes");
        _lifeChange = _root.Find("Life change").gameObject.GetComponent<UISprite>();
        _lifeChangeDrain = _root.Find("Life change drain").gameObject.GetComponent<UISprite>();
        _lifeChangeHighlight = _root.Find("Life value highlight").gameObject.GetComponent<UISprite>();
        _shieldChange = _root.Find("Shield change").gameObject.GetComponent<UISprite>();
        _lifeValue = _root.Find("Life value").gameObject.GetComponent<UISprite>();
        _shieldValue = _root.Find("Shield value").gameObject.GetComponent<UISprite>();
        _lifeRegenMarker = _root.Find("Life regen marker").gameObject;
        _shieldRegenMarker = _root.Find("Shield regen marker").gameObject;

        this.mStripPattern = _stripesRoot.Find("stripe_pattern").gameObject;
        this.mStripPatternBig = _stripesRoot.Find("stripe_pattern_big").gameObject;

        this._lifeRegenMarker.SetActive(false);
        this._shieldRegenMarker.SetActive(false);
        this._lifeRegenMarker.GetComponent<UISprite>().alpha = 0.0f;
        this._shieldRegenMarker.GetComponent<UISprite>().alpha = 0.0f;

        this.mStripPattern.SetActive(false);
        this.mStripPatternBig.SetActive(false);
        this.mHealthContainer = this._stripesRoot.Find("HP");
        this.mShieldContainer = this._stripesRoot.Find("Shield");

        this._lifeChange.fillAmount = 0f;
        this._lifeChangeDrain.fillAmount = 0f;
        this._lifeChangeHighlight.fillAmount = 0f;
        this._shieldValue.fillAmount = 0f;
        this._shieldChange.fillAmount = 0f;
        this.shieldBackground.alpha = 0.0f;
        this._lifeChangeHighlight.alpha = 0.0f;
    }

    void OnDestroy()
    {
        if (this._hpStripes != null)
        {
            foreach (UISprite sprite in this._hpStripes)
            {
                // Unity's bool conversion skips sprites that have already been destroyed.
                if (sprite)
                {
                    GameObject.Destroy(sprite.gameObject);
                }
            }

            this._hpStripes = null;
        }

        if (this._shieldStripes != null)
        {
            foreach (UISprite sprite in this._shieldStripes)
            {
                if (sprite)
                {
                    GameObject.Destroy(sprite.gameObject);
                }
            }

            this._shieldStripes = null;
        }
    }

    void OnEnable()
    {
        Scheduler.Instance.Required();
    }
    
    void OnDisable()
    {
        var scheduler = Scheduler.Instance;
        // The scheduler check is done before cancelling this bar's tagged callbacks.
        if (scheduler)
        {
            Scheduler.Instance.UnscheduleAllForTag(this.myTag);
        }

        // Clearing onFinished drops the regen marker fade callbacks.
        if (this._lifeRegenMarker)
        {
            var tweenAlpha = this._lifeRegenMarker.GetComponent<TweenAlpha>();
            if (tweenAlpha)
            {
                tweenAlpha.onFinished.Clear();
            }
        }

        if (this._shieldRegenMarker)
        {
            var tweenAlpha = this._shieldRegenMarker.GetComponent<TweenAlpha>();
            if (tweenAlpha)
            {
                tweenAlpha.onFinished.Clear();
            }
        }
    }

    /* interface implementation */

    public override void Hide()
    {
        _root.gameObject.SetActive(false);
    }

    public override void Show()
    {
        if (_destroyed)
        {
            return;
        }

        _root.gameObject.SetActive(true);
    }

    public override int countShield ()
    {
        return _currentShield;
    }

    /* internals */

    public override void UpdateHealthBar(int pHp, int pMaxHp,int pShield, int pMaxShield, bool isDrained)
    {
        if (_destroyed)
        {
            return;
        }

        if (_initStripes || this.mMaxHealth != pMaxHp || this.mMaxShield != pMaxShield)
        {
            // Shield visibility is decided from pShield only on the first call; later changes go
            // through the fade logic below.
            if (this._initStripes)
            {
                this.shieldBarVisible = pShield > 0;
                this.shieldBackground.alpha = shieldBarVisible ? 1.0f : 0.0f;
                this.mShieldContainer.gameObject.SetActive(shieldBarVisible);
            }
            this._lifeChangeHighlight.gameObject.SetActive(pShield > 0);
            initStripes(pMaxHp , pMaxShield);
            // A target with no health at rebuild time keeps only the shield parts visible.
            if (pHp == 0f)
            {
                showOnlyShieldBar();
            }
        }

        // A maximum of 0 gives a full bar if the value is positive and an empty one otherwise;
        // health 30 of 120 gives 0.25.
        float fillAmountHpFactor = pMaxHp > 0 ? (float) pHp / (float) pMaxHp : (pHp > 0 ? 1.0f : 0.0f);
        float fillAmounthShieldFactor = pMaxShield > 0 ? (float) pShield / (float) pMaxShield : (pShield > 0 ? 1.0f : 0.0f);
        _currentShield = pShield;
        _currentHp = pHp;

        // The call continues after marking the bar destroyed, so the bars can still animate to
        // empty before hiding.
        if (pHp <= 0 && pShield <= 0f)
        {
            _destroyed = true;
        }

        // A drained hit shows the trailing section with the drain sprite in place of the normal
        // change sprite.
        if (isDrained)
        {
            _lifeChange.alpha = 0f;
            _lifeChangeDrain.alpha = 1f;
        } else
        {
            _lifeChange.alpha = 1f;
            _lifeChangeDrain.alpha = 0f;
        }
        if (this.shieldBarVisible == false)
        {
            // The shield reappears: the pending background fade-out is cancelled, the background
            // fades in over 0.2 seconds and the stripes return.
            if (fillAmounthShieldFactor > 0.0f)
            {
                this.shieldBarVisible = true;
                Scheduler.Instance.UnscheduleAllForTag(this.myTag);
                TweenAlpha.Begin(this.shieldBackground.gameObject, 0.2f, 1.0f);
                this.mShieldContainer.gameObject.SetActive(true);
            }
        }
        else
        {
            // The shield breaks. Its stripes hide at once, the background fades after
            // GamePlay.Score.UI_DAMAGE_BAR_FADE, and the health highlight flashes up and back
            // down. Clearing onFinished first stops earlier flash callbacks from piling up, and
            // the last argument to Add makes the fade-back run once.
            if (pShield <= 0)
            {
                this.shieldBarVisible = false;
                Scheduler.Instance.Schedule(() => TweenAlpha.Begin(this.shieldBackground.gameObject, 0.2f, 0.0f),  GamePlay.Score.UI_DAMAGE_BAR_FADE, myTag);
                this.mShieldContainer.gameObject.SetActive(false);
                TweenAlpha tween = TweenAlpha.Begin(this._lifeChangeHighlight.gameObject, 0.2f, 1.0f);
                tween.onFinished.Clear();
                EventDelegate.Add(tween.onFinished, () => TweenAlpha.Begin(this._lifeChangeHighlight.gameObject, 0.2f, 0.0f), true);
            }
        }
        bool changeStarted = false;
        // Shield loss: any rising animation is stopped and the value snaps down. The change sprite
        // then slides from its old fill to the new one, so 0.8 to 0.5 shows a strip shrinking from
        // 0.8.
        if (fillAmounthShieldFactor < this._shieldValue.fillAmount)
        {
            changeStarted = true;
            this.shieldValueAnimationProgress.animate = false;
            this._shieldValue.fillAmount = fillAmounthShieldFactor;
            HealthBarUtils.StartChangeAnimation(this.shieldChangeAnimationProgress, _shieldChange.fillAmount, this._shieldValue.fillAmount);
        } else if (fillAmounthShieldFactor > this._shieldValue.fillAmount)
        {
            changeStarted = true;

            this._shieldChange.fillAmount = this._shieldValue.fillAmount;
            HealthBarUtils.StartChangeAnimation(this.shieldValueAnimationProgress, this._shieldValue.fillAmount, fillAmounthShieldFactor);

            this._shieldRegenMarker.SetActive(true);
            var tween = TweenAlpha.Begin(this._shieldRegenMarker, REGEN_MARKER_FADE_IN_OUT_DURATION, 1);
            tween.onFinished.Clear();
            Scheduler.Instance.UnscheduleAllForTag(tween);

            Scheduler.Instance.Schedule(() =>
            {
                var tween1 = TweenAlpha.Begin(this._shieldRegenMarker, REGEN_MARKER_FADE_IN_OUT_DURATION, 0);
                EventDelegate.Add(tween1.onFinished, () =>
                {
                    this._shieldRegenMarker.SetActive(false);
                });
            }, this.shieldValueAnimationProgress.totalTime - REGEN_MARKER_FADE_IN_OUT_DURATION, tween);
        }

        // Health follows the same rules as the shield; the highlight is aligned with the old value
        // before a gain.
        if (fillAmountHpFactor < _lifeValue.fillAmount)
        {
            changeStarted = true;
            this.healthValueAnimationProgress.animate = false;
            this._lifeValue.fillAmount=fillAmountHpFactor;
            HealthBarUtils.StartChangeAnimation (healthChangeAnimationProgress, _lifeChange.fillAmount, this._lifeValue.fillAmount);
        } else if (fillAmountHpFactor > _lifeValue.fillAmount)
        {
            changeStarted = true;

            this._lifeChange.fillAmount = _lifeValue.fillAmount;
            this._lifeChangeDrain.fillAmount = _lifeChangeDrain.fillAmount;
            this._lifeChangeHighlight.fillAmount = _lifeValue.fillAmount;
            HealthBarUtils.StartChangeAnimation (this.healthValueAnimationProgress, this._lifeValue.fillAmount, fillAmountHpFactor);

            this._lifeRegenMarker.SetActive(true);
            var tween = TweenAlpha.Begin(this._lifeRegenMarker, REGEN_MARKER_FADE_IN_OUT_DURATION, 1);
            tween.onFinished.Clear();
            Scheduler.Instance.UnscheduleAllForTag(tween);

            Scheduler.Instance.Schedule(() =>
            {
                var tween1 = TweenAlpha.Begin(this._lifeRegenMarker, REGEN_MARKER_FADE_IN_OUT_DURATION, 0);
                EventDelegate.Add(tween1.onFinished, () => 
                {
                    this._lifeRegenMarker.SetActive(false);
                });
            }, this.healthValueAnimationProgress.totalTime - REGEN_MARKER_FADE_IN_OUT_DURATION, tween);
        }

        // Changes need the per-frame timer, and one is created only if none exists. With no change
        // and the bar destroyed, it hides at once and any timer is removed.
        if (changeStarted)
        {
            if (_updateLifeChangeBarTimer == null)
            {
                _updateLifeChangeBarTimer = FTimer.createUpdateTimer (correctLifeAndShieldChangeBar);
            }

        } else if (_destroyed)
        {
            Hide();
            if (_updateLifeChangeBarTimer != null)
            {
                FTimer.destroyTimer(ref _updateLifeChangeBarTimer);
            }
        }
    }

    /// <summary>
    /// Hides every health-related part, leaving only the shield parts of the bar.
    /// </summary>
    private void showOnlyShieldBar()
    {
        _stripesRoot.Find("HP").gameObject.SetActive(false);
        _lifeChange.gameObject.SetActive(false);
        _lifeChangeDrain.gameObject.SetActive(false);
        _root.Find("BackgroundLow").gameObject.SetActive(false);
        this._lifeRegenMarker.gameObject.SetActive(false);
        _lifeValue.gameObject.SetActive(false);
        _lifeChangeHighlight.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds only the bars whose maximum changed. Each bar gets maximum divided by its small
    /// separator stripes, clamped to between 0 and 50 and truncated.
    /// </summary>
    private void initStripes(int pMaxHp, int pMaxShield)
    {
        this._initStripes = false;

        if (this.mMaxHealth != pMaxHp)
        {
            this.mMaxHealth = pMaxHp;

            if (this._hpStripes != null)
            {
                foreach(UISprite sprite in this._hpStripes)
                {
                    GameObject.Destroy(sprite.gameObject);
                }
                this._hpStripes = null;
            }

            float stripesCountFloat = pMaxHp / GamePlay.Score.UI_HEALTH_BAR_SMALL_SEPARATOR;
            if (stripesCountFloat > 50f)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogWarning("To many health bar strips.");
                }

                stripesCountFloat = 50f;
            }
            else if (stripesCountFloat < 0.0f)
            {
                stripesCountFloat = 0.0f;
            }
            // A fractional count of, say, 4.5 gives 4 stripes spaced 306 / 4.5 = 68 apart, so the
            // last one sits at 119 and not at the bar's right end.
            int stripesCount = (int)stripesCountFloat;
            
            if (stripesCount > 0)
            {
                this._hpStripes = new UISprite[stripesCount];
                Vector3 hpStartPosition = new Vector3(-153.0f, -9.44f, 0);
                for (int index = 0; index < this._hpStripes.Length; index++)
                {
                    // The position advances before each stripe is placed, so a count of 5 gives x
                    // = -91.8, -30.6, 30.6, 91.8 and 153.
                    hpStartPosition.x += 306f / stripesCountFloat;
                    // Every stripe whose 1-based index is a multiple of the big separator uses the
                    // big pattern.
                    this._hpStripes[index] = ((GameObject)GameObjectFactory.InstantiateWithDebug((((index + 1) % GamePlay.Score.UI_HEALTH_BAR_BIG_SEPARATOR) != 0 ? this.mStripPattern : this.mStripPatternBig))).GetComponent<UISprite>();
                    this._hpStripes[index].transform.parent = this.mHealthContainer;
                    this._hpStripes[index].transform.localScale = Vector3.one;
                    this._hpStripes[index].transform.localPosition = hpStartPosition;
                    this._hpStripes[index].gameObject.SetActive(true);
                }
            }
        }

        if (this.mMaxShield != pMaxShield)
        {
            this.mMaxShield = pMaxShield;

            if (this._shieldStripes != null)
            {
                foreach (UISprite sprite in this._shieldStripes)
                {
                    GameObject.Destroy(sprite.gameObject);
                }
                this._shieldStripes = null;
            }

            float stripesCountFloat = pMaxShield / GamePlay.Score.UI_SHIELD_BAR_SMALL_SEPARATOR;
            if (stripesCountFloat > 50f)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogWarning("To many shield bar strips.");
                }

                stripesCountFloat = 50f;
            }
            else if (stripesCountFloat < 0.0f)
            {
                stripesCountFloat = 0.0f;
            }
            int stripesCount = (int)stripesCountFloat;

            if (stripesCount > 0)
            {
                this._shieldStripes = new UISprite[stripesCount];
                Vector3 shieldStartPosition = new Vector3(-153.0f, 10.37f, 0.0f);
                for (int index = 0; index < this._shieldStripes.Length; index++)
                {
                    shieldStartPosition.x += 306f / stripesCountFloat;
                    this._shieldStripes[index] = ((GameObject)GameObjectFactory.InstantiateWithDebug(((((index + 1) % GamePlay.Score.UI_SHIELD_BAR_BIG_SEPARATOR)) != 0 ? this.mStripPattern : this.mStripPatternBig))).GetComponent<UISprite>();
                    this._shieldStripes[index].transform.parent = this.mShieldContainer;
                    this._shieldStripes[index].transform.localScale = Vector3.one;
                    this._shieldStripes[index].transform.localPosition = shieldStartPosition;
                    this._shieldStripes[index].gameObject.SetActive(true);
                }
            }

        }
    }

    /// <summary>
    /// Advances all four animations each frame. It keeps each change sprite at or above its value
    /// sprite and makes the drain and highlight sprites mirror the change and value sprites. Once
    /// all four animations are idle, it hides a destroyed bar and removes the timer.
    /// </summary>
    void correctLifeAndShieldChangeBar()
    {
        HealthBarUtils.AnimateChange(healthChangeAnimationProgress, _lifeChange);
        HealthBarUtils.AnimateChange(shieldChangeAnimationProgress, _shieldChange);

        HealthBarUtils.AnimateChange(healthValueAnimationProgress, _lifeValue);
        HealthBarUtils.AnimateChange(shieldValueAnimationProgress, _shieldValue);

        if(_lifeChange.fillAmount < _lifeValue.fillAmount)
        {
            _lifeChange.fillAmount = _lifeValue.fillAmount;
        }

        if(_shieldChange.fillAmount < _shieldValue.fillAmount)
        {
            _shieldChange.fillAmount = _shieldValue.fillAmount;
        }

        _lifeChangeDrain.fillAmount = _lifeChange.fillAmount;
        _lifeChangeHighlight.fillAmount = _lifeValue.fillAmount;

        if (!healthChangeAnimationProgress.animate && !shieldChangeAnimationProgress.animate
            && !healthValueAnimationProgress.animate && !shieldValueAnimationProgress.animate)
        {
            if (_destroyed)
            {
                Hide();
            }
           FTimer.destroyTimer(ref _updateLifeChangeBarTimer);
        }
    }
}
