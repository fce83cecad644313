using UnityEngine;

/// <summary>
/// Animation control for robot type 6; it has no attack branch, so ATTACKING falls through to the
/// movement animations.
/// </summary>
public class Robot06AnimationControl: IRobotAnimationControl
{

    string _rememberedAnimationName;

    void Awake()
	{
		initBase("moveRobot06");

        _myAnimationStunName = "alarming_scout_hit_stunned";
        _myAnimationTakingDamageName = "alarming_scout_hit_02";
        _myAnimationTakingDamageFireballName = "alarming_scout_hit_02";
        _myAnimationOnIdle = "Alarming_scout";
        
        playAnimation(_myAnimationOnIdle, 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
	}
	
	
	// Use this for initialization
	void Start()// if this is changed then you must chage in the same wayt in garbage Step on CS 
	{
        initStart();

        SetSpeedSettings();
	}


    protected override void SetSpeedSettings()
    {
        _defaultRunSpeedDurationForAnimSpeedComputing = 0.95f;//1.6f;//it ill also need the informatin about the distance from the destination @!!!!!!
        // The charge duration is taken from the lift delay constant, not from a speed table.
        _defaultChargeSpeedDurationForAnimSpeedComputing = _SCHEDULE_ACTION_ON_GETTING_HIT_AFTER_LIFT_DELAY;//	0.7f,//it ill also need the informatin about the distance from the destination @!!!!!!....... and now also about change to state from runScript@!!!!!
    
        _runSpeedDuration = GamePlay.Enemy.ROBOT06RUNSPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
        _runSpeedDurationOnChasing = GamePlay.Enemy.ROBOT_06_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];

        base.SetSpeedSettings();
    }

    // is performed on update phase
	void Update()
	{
        if (isPaused)
        {
            playIdleAnimationIfNeeded();

            return;
        }

        // cout the time and cahnge the stunn to the looking dmage overtime
        if (_startCountTimeToBlockStun)
        {
            _countTimeToBlockStun -= Time.deltaTime;

            if (_countTimeToBlockStun <= 0)
            {
                // Stuns are blocked for MINIMUM_STUN_DELAY_HYBRIDS seconds once the countdown
                // ends.
                _robotControl.blockStunForSec = GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
                _startCountTimeToBlockStun = false;
            }
        }

		if (_robotControl.killed || (_robotControl.stunTime > 0 && _robotControl.blockStunForSec <= 0)) // condition !!!!!!!!
        { 
            return;
        }

        // Decreased every frame, although Update never reads it for this robot.
        countAttackInterval -= Time.deltaTime;

        if (robotCurrentState == IRobotAnimationControl.RobotState.IDLE)
        {
            playAnimation(_myAnimationOnIdle , 1 , AnimationInfo.Enemy.ANIMATION_FADE_SPEED , WrapMode.PingPong );
        }
        else if (robotCurrentState == IRobotAnimationControl.RobotState.BEING_LIFTED)
        {
            return;
        }
        // in this version hybrids can also die while attacking!!!!!!
        else
        {
            lookAtProperPosition();

            float defaultSpeed;

            if (robotCurrentState == IRobotAnimationControl.RobotState.WALKING)
            {
                defaultSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultRunSpeedDurationForAnimSpeedComputing, _defaultRunAnimSpeed);
                // Walking and chasing use separate clips here, both slowed by dividing by
                // slowDownFactor.
                playAnimation("alarming_scout_walk_new", defaultSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
            }
            else
            {
                defaultSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultChargeSpeedDurationForAnimSpeedComputing, _defaultChargeAnimSpeed);//ustawie prędkość dla RUNNING !!!!!!
                playAnimation("alarming_scout_run_new", defaultSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
            }
        }
	}

    /// <summary>
    /// In case of this hybrid this function is overriden, since this hybrid playes another animation on shooting instead of 
    /// melee attack.
    /// </summary>
    public override void rememberCurrentShootAnimationPosition()
    {
        // Both branches give the alarm clip, so the alarm animation is always the one remembered.
        _rememberedAnimationName = _myAnimation.IsPlaying("alarming_scout_alarm_new") ? "alarming_scout_alarm_new" : "alarming_scout_alarm_new";
        _rememberedAnimationTime = _myAnimation[_rememberedAnimationName].time;
        // This flag makes the base class resume the remembered clip at the saved time.
        _turnBackToShootOnSameAnimationPosition = true;
    }

    public override bool playAnimation(string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default)
    {
        if ( !base.playAnimation(animationName, speed, fadeSpeed, wrapMode))
        {
            return false;
        }

        playExactAnimation(animationName, speed, fadeSpeed, false);

        return true;
    }
}
