using UnityEngine;

/// <summary>
/// Animation control for robot type 5, which walks, attacks in melee and can stop to suck up oil.
/// </summary>
public class Robot05AnimationControl: IRobotAnimationControl
{
    /// <summary>
    /// Fractions of the clip length, 0 to 1, where the custom oil sucking animation turns around:
    /// it reverses above 0.6 while playing forward and goes forward again below 0.25 while playing
    /// backward.
    /// </summary>
    private static readonly float _CUSTOMIZED_OIL_SUCKING_ANIM_UP_THRESHOLD = 0.6f;
    private static readonly float _CUSTOMIZED_OIL_SUCKING_ANIM_DOWN_THRESHOLD = 0.25f;
    /// <summary>
    /// When set, Update stops starting the default oil sucking clip so the turn-around playback is
    /// left alone.
    /// </summary>
    private bool _isCustomizedOilSuckingAnimBeingPlayed = false;

    public bool _isSuckingOil = false;
    [HideInInspector]
    public Vector3 currentOilPosition;

    [HideInInspector]
    public bool isSuckingOil 
    {
        get 
        {
            return _isSuckingOil;
        }

        set
        {
            // Clearing the flag when sucking stops makes sure the next sucking session starts from
            // the default clip.
            if ( value == false )
            {
                _isCustomizedOilSuckingAnimBeingPlayed = false;
            }

            _isSuckingOil = value;
        }
    }

    void Awake()
	{
		// The string names this robot's movement setup in the base class.
		initBase("moveRobot05");

        _myShootAnimationName = "Oil Overseer_melee_new";
        _myAnimationStunName = "Oil Overseer_being_hit1_new_fixed";
        _myAnimationTakingDamageName = "Oil Overseer_being_hit1_new_fixed";
        _myAnimationTakingDamageFireballName = "Oil Overseer_being_hit1_new_fixed";
        _myAnimationOnIdle = "Oil Overseer_idle";
        
        // Idle starts in Awake so the robot is animated before Start runs.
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
        _defaultRunSpeedDurationForAnimSpeedComputing = 1.4f ;//1.6f;//it ill also need the informatin about the distance from the destination @!!!!!!
        // The charge duration combines the global run factor with this robot's speed-up factor
        // from the table.
        _defaultChargeSpeedDurationForAnimSpeedComputing = IRobotAnimationControl.ROBOT_RUN_ANIM_GLOBAL_SPEED_FACTOR * GamePlay.Enemy.ROBOT_05_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())] * 	1.0f;//	0.7f,//it ill also need the informatin about the distance from the destination @!!!!!!....... and now also about change to state from runScript@!!!!!

        _runSpeedDuration = GamePlay.Enemy.ROBOT05RUNSPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
        // The chasing duration uses the same speed-up factor as the charge duration above.
        _runSpeedDurationOnChasing = GamePlay.Enemy.ROBOT_05_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];

        // The base call runs last because it works from the values set above.
        base.SetSpeedSettings();
    }


    // is performed on update phase
	void Update()
	{
        // While paused only idle is kept up to date, and stun and attack timers stay frozen.
        if ( isPaused )
        {
            playIdleAnimationIfNeeded();
            return;
        }

        // cout the time and cahnge the stunn to the looking dmage overtime
        if ( _startCountTimeToBlockStun )
        {
            _countTimeToBlockStun -= Time.deltaTime;

            if ( _countTimeToBlockStun <= 0 )
            {
                // When the countdown ends, stuns are blocked for MINIMUM_STUN_DELAY_HYBRIDS
                // seconds, so the robot cannot be stun-locked without pause.
                _robotControl.blockStunForSec = GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
                _startCountTimeToBlockStun = false;
            }
        }

        if (_robotControl.killed || (_robotControl.stunTime > 0 && _robotControl.blockStunForSec <= 0) ) // condition !!!!!!!!
        { 
            return;
        }

        // Counted down on every frame that is not stunned or killed, whatever the state, so an
        // attack may be ready as soon as ATTACKING starts.
        countAttackInterval -= Time.deltaTime;

        // Sucking oil takes precedence over every movement state; the fade is 0.3 times the usual
        // so the switch is slower.
        if (isSuckingOil)
        {
            if (!_isCustomizedOilSuckingAnimBeingPlayed)
            {
                playAnimation("Oil Overseer_salvaging_oil_new", 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 0.3f, WrapMode.PingPong);
            }
            return;
        }


        if (robotCurrentState == IRobotAnimationControl.RobotState.IDLE)
        {
            playAnimation(_myAnimationOnIdle , 1 , AnimationInfo.Enemy.ANIMATION_FADE_SPEED , WrapMode.PingPong );
        }// if it's invisible it doesn't have to but it should be able to change the state to run soon @!!!!!!
        else if (robotCurrentState == IRobotAnimationControl.RobotState.BEING_LIFTED)
        {
            return;
        }
         else if (robotCurrentState != IRobotAnimationControl.RobotState.ATTACKING)
         {
            lookAtProperPosition();
            
            float defaultSpeed;

            if (robotCurrentState == IRobotAnimationControl.RobotState.WALKING)
            {
                defaultSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultRunSpeedDurationForAnimSpeedComputing, _defaultRunAnimSpeed);
                // Dividing by slowDownFactor makes the animation play slower when the robot is
                // slowed, for example half speed at a factor of 2.
                playAnimation("Oil Overseer_walk_new", defaultSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
            }
            else// CHASING!!!!!! // patrol
            {
                defaultSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultChargeSpeedDurationForAnimSpeedComputing, _defaultChargeAnimSpeed);//ustawie prędkość dla RUNNING !!!!!!
                playAnimation("Oil Overseer_walk_new", defaultSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
            }
        }
        else// attackingForSec
        {
            // Between attacks the robot stands idle instead of replaying the melee clip.
            if (countAttackInterval <= 0)
            {
                playAnimation("Oil Overseer_melee_new", 1.3f * GamePlay.Enemy.ROBOT05_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())] * getAttackSpeedFactor() , AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
            }
            else
            {
                playAnimation(_myAnimationOnIdle, 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
            }
        }
	}

    public bool isIdle()
    {
        return _myAnimation.IsPlaying(_myAnimationOnIdle);
    }

    /// <summary>
    /// Plays the oil sucking clip back and forth between the two thresholds. Returns false only
    /// when the custom playback is running and no turning point was reached this call.
    /// </summary>
    public bool playCustomizedOilSuckingAnimation(string pAnimName, float pSpeed, float pFadeSpeed, WrapMode pWrapMode = WrapMode.Default)
    {
        // 1. checkings

        // get the current animation
        AnimationState pAnimState = _myAnimation[pAnimName];
        // Normalised time; in a looping clip time keeps growing, so this can exceed 1 and still
        // passes the 0.6 check.
        float pAnimTime = pAnimState.time/pAnimState.length;
        //  pAnimTime = 0 when the animation begins
        //  pAnimTime = 1 when the animation ends
        //  back and forth if the animation wrapMode is loop      
        _myAnimation.CrossFade(pAnimName);

        // 2. plays the animtion when threshold condition is satisified
        if (pAnimTime > _CUSTOMIZED_OIL_SUCKING_ANIM_UP_THRESHOLD && pAnimState.speed > 0)
        {
            // a bool flag is set that if this branch should be used
            // the flag is reset only when isSucking = false in the setter of the bool variabl
            _isCustomizedOilSuckingAnimBeingPlayed = true;     

            // reset WrapMode to default
            pAnimState.wrapMode = WrapMode.Default;

            // new Speed
            pAnimState.speed = -Mathf.Abs(pAnimState.speed);

            // adjust the current state to matching new wrapMode and newSpeed
            pAnimState.time = pAnimTime * pAnimState.length;

            // adjust CrossFade parameter
            _myAnimation.CrossFade(pAnimName);

            return true;
        }
        else if (pAnimTime < _CUSTOMIZED_OIL_SUCKING_ANIM_DOWN_THRESHOLD && pAnimState.speed < 0)
        {
            // a bool flag is set that if this branch should be used
            // the flag is reset only when isSucking = false in the setter of the bool variabl
            _isCustomizedOilSuckingAnimBeingPlayed = true;   


            // reset WrapMode to default
            pAnimState.wrapMode = WrapMode.Default;

            // new Speed
            pAnimState.speed = Mathf.Abs(pAnimState.speed);

            // adjust the current state to matching new wrapMode and newSpeed
            pAnimState.time = pAnimTime * pAnimState.length;

            // adjust CrossFade parameter
            _myAnimation.CrossFade(pAnimName);

            return true;
        }

        if (!_isCustomizedOilSuckingAnimBeingPlayed)
        {
            playAnimation(pAnimName, pSpeed, pFadeSpeed, pWrapMode);
            return true;
        }

        return false;
    }

    /// <summary>
    /// The exact clip is played only when the base class accepts the request.
    /// </summary>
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
