/*
 * Runs a held drain beam from the player's hand hook to a robot or generator. shoot builds a
 * three-curve particle effect the first time and reuses it after that. It then starts either a
 * per-frame drain loop (onUpdate) or, when the target has no GameElement or a shield above 1, a
 * short repel fade. The drain loop deals growing damage on fixed ticks and feeds the combo and
 * score counters in GameGlobalVariables.LevelStats. Game over, pause, released input, a killed
 * target or a target out of range ends the loop through interrupt, which starts the alpha fade and
 * shares its teardown with onRepel through interruptWithoutFadingOut.
 */
using UnityEngine;

public class DrainWeaponSkill : BaseWeaponSkill
{
    public string ON_COMPLETE = "on_complete_drain";
    /// <summary>
    /// Length in seconds of the fade after an interrupt, and also the divisor that turns remaining
    /// fade time into alpha in progressFadeOut.
    /// </summary>
    private const float _FADEOUT_TIME =  0.2f;
    private string _path0 = "newEffects/drain/DrainBasedOnBezier/drainBasedOnBezierCurve";
    private Transform _hook;
    private GameObject _effect0;
    /// <summary>
    /// Per-frame timer that drives either onUpdate (drain) or onRepealUpdate (repel). shoot asserts
    /// that it is null, and interruptWithoutFadingOut destroys it.
    /// </summary>
    private FTimer _updateTimer = null;
    private Animation _anim;
    private GameElement _currentTargetGameElement;
    private bool _isPaused = false;
    /// <summary>
    /// Remaining fade time in seconds, where -1 means no fade is running. Values from 0 down to
    /// -0.5 still render as alpha 0, and below that progressFadeOut does nothing.
    /// </summary>
    private float _fadeOutTime = -1f;
    private GameElement.DecreaseHealthObject _decreaseHealthObject;
    /// <summary>
    /// Seconds since the current shot began, compared against the tick bounds in
    /// checkIfItsNextTick.
    /// </summary>
    private float _internalTime = 0f;
    /// <summary>
    /// Number of damage ticks already applied in this shot, which drives both tick timing and
    /// damage growth.
    /// </summary>
    private int _tickCounter = 0;
    /// <summary>
    /// Per-frame timer for the fade after an interrupt, kept separate so a new shoot can cancel it
    /// and interrupt never creates a second one.
    /// </summary>
    private FTimer _interruptFadeOutTimer = null;
    private DrainEffect _effect;
    private RobotControl _robotControlOfCurrentTarget;
	
    /// <summary>
    /// Handles to the single drain effect instance: three Bezier particle beams, their
    /// control-point offsets, source and destination markers, and a lightning particle system. It
    /// is a struct held in a field, so method calls on _effect change the field itself, and a null
    /// root means no instance exists yet.
    /// </summary>
    private struct DrainEffect
    {
        public GameObject root;
        public MoveParticlesAccordingToBezierCurve[] _moveParticlesAccordingToBezierCurve;
        public Vector3[] _bezierDeviation;
        public GameObject sourcePoint, destinationPoint;

        private Material[] _materialsToBeFadededOut;

        public ParticleSystem lightnings;

        /// <summary>
        /// Finds children by fixed names under the root (_pSource, _pDestination, _b0 to _b2,
        /// lightning). If any child is missing, Find returns null and the access that follows
        /// throws.
        /// </summary>
        public DrainEffect(GameObject pRoot)
        {
            root = pRoot;
            _moveParticlesAccordingToBezierCurve = new MoveParticlesAccordingToBezierCurve[3];
            _bezierDeviation = new Vector3[3];

            sourcePoint = root.transform.Find("_pSource").gameObject;
            destinationPoint = root.transform.Find("_pDestination").gameObject;

            for(int j = 0; j < 3; j++)
            {
                _moveParticlesAccordingToBezierCurve[j] = root.transform.Find("_b" + j).gameObject.GetComponent<MoveParticlesAccordingToBezierCurve>();
            }

            // Slots 0 to 2 hold the beam materials and slot 3 holds the destination marker's
            // material, so fadeOut can set all four alphas.
            _materialsToBeFadededOut = new Material[4];
            for (int j = 0; j < _moveParticlesAccordingToBezierCurve.Length; j++)
            {
                _materialsToBeFadededOut[j] = _moveParticlesAccordingToBezierCurve[j].renderer.material;
            }

            _materialsToBeFadededOut[3] = destinationPoint.renderer.material;

            lightnings = root.transform.Find("lightning").particleSystem;
        }

        /// <summary>
        /// pProgress is written directly as alpha. The three beams all take the tint of beam 0,
        /// while the destination keeps its own tint and only its alpha changes.
        /// </summary>
        public void fadeOut(float pProgress)
        {
            Color color = _materialsToBeFadededOut[0].GetColor("_TintColor");

            color.a = pProgress;

            for (int j = 0; j < 3; j++)
            {
                _materialsToBeFadededOut[j].SetColor("_TintColor", color);
            }

            color = destinationPoint.renderer.material.GetColor("_TintColor");
            color.a = pProgress;
            _materialsToBeFadededOut[3].SetColor("_TintColor", color);
        }

        /// <summary>
        /// Places three points on a circle of radius 0.5, 120 degrees apart, starting from a random
        /// angle in [0, π). With a start of 0 the offsets are (0.5, 0), (-0.25, 0.433) and (-0.25,
        /// -0.433). In setEffectPositions, x later scales the sideways axis and y the up axis.
        /// </summary>
        public void generateDeviations()
        {
            float _currentDeviation = UnityEngine.Random.Range(0f, Mathf.PI);

            Vector3 _dev = Vector3.zero;
            _dev.x = Mathf.Cos(_currentDeviation);
            _dev.y = Mathf.Sin(_currentDeviation);

            float _angleDev = 2f * Mathf.PI;

            float length = 0.5f;

            for (int i = 0; i < _bezierDeviation.Length; i++)
            {
                _dev.x = Mathf.Cos(_currentDeviation) * length;
                _dev.y = Mathf.Sin(_currentDeviation) * length;

                _bezierDeviation[i] = _dev;

                _currentDeviation = (_currentDeviation + (_angleDev / 3f)) % _angleDev;
            }
        }

        /// <summary>
        /// The source marker is switched off both when showing and when hiding. Only the beams and
        /// the destination marker follow pShow.
        /// </summary>
        public void showEffect(bool pShow)
        {
            for (int i = 0; i < _moveParticlesAccordingToBezierCurve.Length; i++)
            {
                _moveParticlesAccordingToBezierCurve[i].showParticles(pShow);
            }
            sourcePoint.SetActive(false);
            destinationPoint.SetActive(pShow);
        }

        public void refreshBeams()
        {
            for (int i = 0; i < _moveParticlesAccordingToBezierCurve.Length; i++)
            {
                _moveParticlesAccordingToBezierCurve[i].updateParticles = true;
            }
        }
    }

    /// <summary>
    /// Loads the effect prefab here but waits for the first shoot to instantiate it. Swipe
    /// sensitivity starts at the movement calibration, which is the same value every teardown path
    /// restores.
    /// </summary>
    public DrainWeaponSkill(Pointer<bool> pShootingBlockPtr)
        : base(WeaponModes.DRAIN, pShootingBlockPtr)
    {
        _effect0 = (GameObject)Resources.Load(_path0);
        _cooldown = DevicesLevelValues.DRAIN_COOLDOWN;
        GestureDetector.setSwipeSensitivity(DevicesLevelValues.MOVE_SWIPE_CALIBRATION);
    }

    /// <summary>
    /// The inverse of the target test in canShoot: only objects with a RobotControl or
    /// GeneratorControl may be drained, and null is always forbidden.
    /// </summary>
    public override bool objectIsForbiddenToBeTargetForThisSkill(Transform pTarget)
    {
        if (pTarget == null)
        {
            return true;
        }

        return pTarget.gameObject.GetComponent<RobotControl>() == null && pTarget.gameObject.GetComponent<GeneratorControl>() == null;
    }

    private void initHook()
    {
        _hook = MainSwitchController.getInstance().getEffectHandHook();
    }

    public override void shoot(Transform pTarget)
    {
        if (_hook == null)
        {
            initHook();
        }

        // A new shot can start while an earlier fade is still running. Destroying that timer and
        // clearing the fade time keeps it from hiding the effect that is about to be shown.
        FTimer.destroyTimer(ref _interruptFadeOutTimer);
        _fadeOutTime = -1f;

        FAssert.Assert.isNull(_updateTimer);

        // The listener stays registered until interruptWithoutFadingOut removes it, and onUpdate
        // interrupts as soon as a pause arrives.
        ContextPausingManager.getInstance().addEventListener("pause_event", onPauseEvent);
        createDecreaseHealthObject();
        _blockShootingPtr.Value = true;
        lTarget = pTarget;
        _currentTargetGameElement = lTarget.gameObject.GetComponent<GameElement>();

        runCooldown();
        lookAtTarget();
        setProperLookAtState();

        _playerControl.playAnimation(2, 4f, AnimationInfo.Player.ANIMATION_FADE_SPEED,
                                     false, false, false, AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL);

        if(_effect.root == null)
        {
            GameObject rootOfEffect = (GameObject)GameObjectFactory.InstantiateWithDebug(_effect0);
            _effect = new DrainEffect(rootOfEffect);
        }

        _effect.generateDeviations();
        // Restores full alpha in case the previous shot left the effect faded.
        _effect.fadeOut(1f);
        setEffectPositions(pTarget.gameObject);

        _internalTime = 0f;

        // A target with no GameElement, or with a shield above 1, reflects the drain. For example,
        // shield 0.5 drains and shield 2 repels, while exactly 1 still drains.
        bool isReflecting = _currentTargetGameElement == null || _currentTargetGameElement.shield > 1f;
        _effect.lightnings.enableEmission = false;

        // Dodging ends either kind of shot, and onComplete unsubscribes the handler again.
        _bulletMaker.onBeginDodge += interrupt;

        if (!isReflecting)
        {
            // Statistics count only drains started within DRAIN_RANGE.
            if (pTarget != null && !isTargetOutOfRange(pTarget))
            {
                JSCallControl.statistics.devicesStatistic[(int)WeaponModes.DRAIN].times++;
            }

            changeParticlesColor(false);

            lTarget.SendMessage("showDrainEffect", true, SendMessageOptions.DontRequireReceiver);

            // Taking damage cancels the drain only when DRAIN_INTERRUPT is nonzero.
            if (DevicesLevelValues.DRAIN_INTERRUPT != 0)
            {
                _bulletMaker.onBeingHurt += interrupt;
            }

            FAssert.Assert.isNull(_updateTimer);

            GestureDetector.setSwipeSensitivity(DevicesLevelValues.DRAIN_SWIPE_CALIBRATION);

            _updateTimer = FTimer.createUpdateTimer(onUpdate);


            // The second argument of the loop sound is 1 while a drain combo is active and 0
            // otherwise. interrupt stops this loop.
            if (GameGlobalVariables.LevelStats.DRAIN_COMBO_ACTIVE)
            {
                _bulletMaker.getSoundControl().playSound(new SoundParams("pDrainLoop", 1, true, false, false, false, false, Vector3.zero, string.Empty, 0, false, 0.1f));
            }
            else
            {
                _bulletMaker.getSoundControl().playSound(new SoundParams("pDrainLoop", 0, true, false, false, false, false, Vector3.zero, string.Empty, 0, false, 0.1f));
            }
        }
        else
        {
            changeParticlesColor(true);

            // Repel path with no damage loop. The fade starts at 0.3, so the first frame passes
            // about 0.3/0.2 = 1.5 as alpha, and the value reaches 0 after about 0.3 seconds, when
            // the one-shot timer fires onRepel.
            _fadeOutTime = 0.3f;

            _updateTimer = FTimer.createUpdateTimer(onRepealUpdate);

            FTimer timer = FTimer.createTimer(_fadeOutTime, null, false);
            timer.addEventListener("e_timer_complete", onRepel);

            _effect.lightnings.enableEmission = true;
        }

        _effect.showEffect(true);
        CameraShaking.getInstance().shake();
    }



    /// <summary>
    /// Switches all three beams between the drain colour and the alternate colour used for repels
    /// and out-of-range breaks.
    /// </summary>
    private void changeParticlesColor(bool pIsRepel)
    {
        for (int i = 0; i < 3; i++)
        {
            _effect._moveParticlesAccordingToBezierCurve[i].setAltColor(pIsRepel);
        }
    }

    private void onDestroyRepelEffect(CustomEvent e)
    {
        lTarget.SendMessage("showDrainEffect", false, SendMessageOptions.DontRequireReceiver);
    }

    private void onPauseEvent(CustomEvent e)
    {
        // The first data item of the pause event carries the new paused state.
        _isPaused = (bool)e.getDataAt(0);
    }

    /// <summary>
    /// Creates a fresh damage object for each shot, and onUpdate replaces its power on every tick.
    /// Resetting _tickCounter here makes the first tick fire at time 0.
    /// </summary>
    private void createDecreaseHealthObject()
    {
        _decreaseHealthObject = new GameElement.DecreaseHealthObject();
        _decreaseHealthObject.normalPower = 5f;
        _decreaseHealthObject.skillType = DecreaseHealthType.DRAIN;

        _tickCounter = 0;
    }

    private void setProperLookAtState()
	{		
		_gridControl.isRunning = false;
        _gridControl.isShooting = true;
		
		_playerAnimationControl.isRunning = false;
		_playerAnimationControl.SetCurrentLookAtStateAccordingToActivity(PlayerAnimationControl.LookAtStateAccordingToActivity.LOOK_AT_LIGHTNING_BOLT_WHEN_SHOOTING);
	}
	
	//Is there any conditions that shuld be fullfilled to make it possible to shoot around?
	//For drain skill we need to have clicked straight on target, target should be appropeiate target unlike meteors should be needed to decrease health
	public override bool canShoot(Transform pTarget)
	{	
		if(pTarget == null)
        {
			return false;
        }

        bool isProperTarget = pTarget.gameObject.GetComponent<RobotControl>() != null || pTarget.gameObject.GetComponent<GeneratorControl>() != null;

        if (!isProperTarget)
        {
            return false;
        }
		
		return playerHitsTargetDirectly(pTarget);
	}

    /// <summary>
    /// Fires once when the repel fade time has passed. It plays the repel sound, tears down the
    /// shot without starting another fade, then hides the effect and stops the lightning.
    /// </summary>
    private void onRepel(CustomEvent e)
    {
        _bulletMaker.getSoundControl().playSound(SoundParams.getDefaultWithSoundType("pDrainRepel"));
        interruptWithoutFadingOut();

        _effect.showEffect(false);
        _effect.lightnings.enableEmission = false;
    }

    /// <summary>
    /// Runs each frame only on the repel path, keeping the beams attached to the moving target and
    /// advancing the fade.
    /// </summary>
    private void onRepealUpdate()
    {
        _internalTime += Time.deltaTime;

        if (lTarget != null)
        {
            setEffectPositions(lTarget.gameObject);
        }

        _fadeOutTime -= Time.deltaTime;
        progressFadeOut();
    }

    /// <summary>
    /// Turns remaining fade time into alpha by dividing by _FADEOUT_TIME, so 0.1 s left gives 0.5.
    /// Small overshoots down to -0.5 clamp to 0 so the last frame is fully transparent. Anything
    /// lower, including the -1 "no fade" value, leaves the effect untouched.
    /// </summary>
    private void progressFadeOut()
    {        
        float pProgress = _fadeOutTime;

        if (pProgress < 0f)
        {
            if (pProgress > -0.5f)
            {
                pProgress = 0f;
            }
            else
            {
                return;
            }
        }

        _effect.fadeOut(pProgress / _FADEOUT_TIME);
    }

    /// <summary>
    /// Only a distance strictly greater than DRAIN_RANGE counts as out, so a target exactly at
    /// range stays in.
    /// </summary>
    private bool isTargetOutOfRange(Transform pTarget)
    {
        return Vector3.Distance(pTarget.position, _playerTransform.position) > DevicesLevelValues.DRAIN_RANGE;
    }

    private float lScore = 0;
    /// <summary>
    /// Drain step run each frame. The exit checks come first, so no damage is dealt in a frame
    /// where the game ended or paused, the input was released or the target left range.
    /// </summary>
    private void onUpdate()
    {
        if (GameGlobalVariables.GAME_OVER)
        {
            interrupt();
            return;
        }
       
        if (_isPaused)
        {
            interrupt();
            return;
        }

        bool isTargetOut = lTarget != null ? isTargetOutOfRange(lTarget) : true;

        if (lTarget == null || (!GameplayInput.MainInputPointer.active) || isTargetOut)
        {
            // Leaving range recolours the beams to the repel colour before the fade, so the break
            // is visible.
            if (isTargetOut)
            {
                changeParticlesColor(true);
            }
            interrupt();
            return;
        }

        _internalTime += Time.deltaTime;


        bool needsToTick = checkIfItsNextTick();

        if (_currentTargetGameElement == null || _currentTargetGameElement.killed)
        {
            interrupt();
            return;
        }

        // Here the beams end at the target's drain point rather than at its root transform, which
        // shoot used.
        setEffectPositions(_currentTargetGameElement.getDstPointForDrain().gameObject);

        if (needsToTick)
        {
            // Damage grows quadratically with the tick count k, which has already been
            // incremented: (1 + DRAIN_TICK·(k-1))² · DRAIN_MULTIPLIER · maxHealth/100 ·
            // vulnerability. With DRAIN_TICK 0.5, multiplier 2, maxHealth 200 and vulnerability 1,
            // tick 1 gives 4, tick 2 gives 2.25·4 = 9 and tick 3 gives 4·4 = 16.
            _decreaseHealthObject.normalPower = (1f + (DevicesLevelValues.DRAIN_TICK * (_tickCounter - 1))) * (1f + (DevicesLevelValues.DRAIN_TICK * (_tickCounter - 1))) * DevicesLevelValues.DRAIN_MULTIPLIER * (_currentTargetGameElement.maxHealth / 100f);
            _decreaseHealthObject.normalPower *= _currentTargetGameElement.externalDrainVulnerabilityFactor;
            _decreaseHealthObject.onShieldPower = 1000f;

            // Score counts damage only up to the gap between maxHealth and current health. With
            // maxHealth 200, health 190 and power 16, only 10 points count before DRAIN_EFFICIENCY
            // is applied.
            float pointsToMax = _currentTargetGameElement.maxHealth - _currentTargetGameElement.getCurrentHealthFloat();
            float usedPoints = Mathf.Min(_decreaseHealthObject.normalPower, pointsToMax);

            float score = usedPoints * DevicesLevelValues.DRAIN_EFFICIENCY;

            GameGlobalVariables.LevelStats.PLAYER_USE_DRAIN = true;
            // Each tick extends the combo timer in proportion to the damage, caps it at
            // DRAIN_COMBO_TIMER and resets the combo delay.
            GameGlobalVariables.LevelStats.DRAIN_TIME += _decreaseHealthObject.normalPower * GamePlay.Score.DRAIN_COMBO_GROWTH;
            if (GameGlobalVariables.LevelStats.DRAIN_TIME > GamePlay.Score.DRAIN_COMBO_TIMER) GameGlobalVariables.LevelStats.DRAIN_TIME = GamePlay.Score.DRAIN_COMBO_TIMER;
            GameGlobalVariables.LevelStats.DRAIN_TIME_DELAY = GamePlay.Score.DRAIN_COMBO_TIMER_DELAY;

            lScore += score;
    
            // While a combo is active, score goes to the combo pool. Otherwise it accumulates
            // separately and is added to SCORE only when interrupt runs.
            if (GameGlobalVariables.LevelStats.DRAIN_COMBO_ACTIVE)
            {
                GameGlobalVariables.LevelStats.DRAIN_SCORE += score; 
            }
            else
            {
                GameGlobalVariables.LevelStats.DRAIN_SCORE_WITHOUT_COMBO += score;
            }
    
            lTarget.gameObject.SendMessage("decreaseHealth", _decreaseHealthObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Tick k fires once _internalTime reaches (k-1)·DRAIN_TICK, so with DRAIN_TICK 0.5 the ticks
    /// come at 0, 0.5 and 1.0 s. At most one tick fires per frame, so after a long frame any missed
    /// ticks are caught up one per frame.
    /// </summary>
    private bool checkIfItsNextTick()
    {
        float _nextTickBound = (float)_tickCounter * DevicesLevelValues.DRAIN_TICK;

        if (_internalTime >= _nextTickBound)
        {
            _tickCounter++;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Places the effect root and source marker at the hook and the destination marker at the
    /// target, then rebuilds each Bezier beam from the target to the hook. The control point sits
    /// 70% of the way toward the hook, shifted sideways and upward by that beam's deviation. The
    /// shift is scaled by a third of the distance, capped at 1.6, so 3 units apart gives 1 and 9
    /// units gives 1.6.
    /// </summary>
    private void setEffectPositions(GameObject pTarget)
    {
        if (pTarget == null)
        {
            Debug.Log("The target is NULL");
            return;
        }

        Vector3 _directionToHook = _hook.transform.position - pTarget.transform.position;
        _directionToHook.Normalize();

        float _distanceToBezierPoint = Vector3.Distance(_hook.transform.position, pTarget.transform.position) / 3f;

        if (_distanceToBezierPoint > 1.6f)
        {
            _distanceToBezierPoint = 1.6f;
        }

        Vector3 _currentForwardDeviation = _hook.position;
        _effect.root.transform.position = _currentForwardDeviation;

        Vector3 _middle = Vector3.Lerp(pTarget.transform.position, _hook.position, 0.7f);

        for (int i = 0; i < 3; i++)
        {
            // If the hook is straight above or below the target, this cross product is zero and
            // only the vertical offset remains.
            Vector3 _deviation = Vector3.Cross(_directionToHook, Vector3.up).normalized * _effect._bezierDeviation[i].x;
            _deviation += Vector3.up * _effect._bezierDeviation[i].y;
            _deviation *= _distanceToBezierPoint;

            _effect._moveParticlesAccordingToBezierCurve[i].updateBezierCurve(pTarget.transform.position, (_deviation + _middle), _hook.position);
        }

        _effect.sourcePoint.transform.position = _hook.transform.position;
        _effect.destinationPoint.transform.position = pTarget.transform.position;
    }

    /// <summary>
    /// Normal end of a drain. It banks the non-combo score into SCORE and dispatches the amount,
    /// hides the target's drain marker, and stops the loop sound. It also starts the fade timer
    /// unless one is already running, then leaves the rest of the teardown to
    /// interruptWithoutFadingOut.
    /// </summary>
    private void interrupt()
    {
        float _botScore = GameGlobalVariables.LevelStats.DRAIN_SCORE_WITHOUT_COMBO;

        if (_botScore > 0f)
        {
            GameGlobalVariables.LevelStats.SCORE += _botScore;
            GameGlobalVariables.LevelStats.DRAIN_SCORE_WITHOUT_COMBO = 0f;

            CustomEvent e = new CustomEvent("drainWithoutComobFinished");
            e.addData(_botScore);

            GameGlobalEventDispatcher.Instance.dispatchEvent(e);
        }

        if(lTarget != null)
            lTarget.SendMessage("showDrainEffect", false, SendMessageOptions.DontRequireReceiver);

        GameGlobalVariables.LevelStats.PLAYER_USE_DRAIN = false;
        _bulletMaker.getSoundControl().stopSound("pDrainLoop");

        _fadeOutTime = _FADEOUT_TIME;

        if(_interruptFadeOutTimer == null)
            _interruptFadeOutTimer = FTimer.createUpdateTimer(onFadeOut);

        interruptWithoutFadingOut();
    }

    /// <summary>
    /// Teardown shared by interrupt and onRepel: clears the pause state and listener, releases grid
    /// and player state, restores movement swipe sensitivity, stops the per-frame timer and
    /// unblocks shooting. Because the update timer is destroyed here, a call from onUpdate ends the
    /// loop after the current frame.
    /// </summary>
    private void interruptWithoutFadingOut()
    {
        _isPaused = false;
        ContextPausingManager.getInstance().removeEventListener("pause_event", onPauseEvent);

        _gridControl.isShooting = false;
        _playerControl.FinishedRunning();
        GestureDetector.setSwipeSensitivity(DevicesLevelValues.MOVE_SWIPE_CALIBRATION);

        FTimer.destroyTimer(ref _updateTimer);
        _blockShootingPtr.Value = false;
        _fadeOutTime = _FADEOUT_TIME;

        onComplete();
    }

    /// <summary>
    /// Runs each frame after interrupt, applying alpha and then counting down. Once the time drops
    /// below zero, it hides the effect, removes its own timer and drops the hurt and dodge
    /// handlers.
    /// </summary>
    private void onFadeOut()
    {
        if(_fadeOutTime < 0f)
        {
            GestureDetector.setSwipeSensitivity(DevicesLevelValues.MOVE_SWIPE_CALIBRATION);
            FTimer.destroyTimer(ref _interruptFadeOutTimer);
            _effect.showEffect(false);
            _bulletMaker.onBeingHurt -= interrupt;
            _bulletMaker.onBeginDodge -= interrupt;
            return;
        }

        progressFadeOut();
        _fadeOutTime -= Time.deltaTime;
    }

    /// <summary>
    /// Removing a delegate that was never added does nothing, so this is safe to run for both drain
    /// and repel shots.
    /// </summary>
    public void onComplete()
    {
       _bulletMaker.onBeingHurt -= interrupt;
       _bulletMaker.onBeginDodge -= interrupt;
    }
}
