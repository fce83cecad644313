/*
 * Chooses robot 8's animation every frame from its pause, stun, healing and movement state. Update
 * also counts down countAttackInterval, which the bullet maker resets after each projectile, so
 * the shoot clip plays only once that interval has run out. The playAnimation override refuses the
 * walk clip within one second of _getHitLastTime; otherwise it plays the exact clip once the base
 * check passes.
 */
using UnityEngine;

public class Robot08AnimationControl : IRobotAnimationControl
{
    /// <summary>
    /// Set it through isHealing so movement also stops; writing the field directly skips that step.
    /// </summary>
    public bool _isHealing;

    /// <summary>
    /// Turning healing on stops the path finder and sets _resetLockInMovement; turning it off only
    /// clears the flag.
    /// </summary>
    public bool isHealing 
    {
        get
        {
            return _isHealing;
        }
        set
        {
            if (_pathFinder != null && value)
            {
                _pathFinder.StopMovement();
                _resetLockInMovement = true;
            }
            _isHealing = value;
        }
    }

	private void Awake()
	{ 
        
        initBase("moveRobot08", false);
        
       _myAnimationStunName = "taskmaster_hit1";
       _myAnimationTakingDamageName = "taskmaster_hit1";
	   _myAnimationTakingDamageFireballName = "taskmaster_hit2";
	   _myAnimationOnIdle = "taskmaster_idle";
         _getHitLastTime = 0f;
	   playAnimation(_myAnimationOnIdle, 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
	}
	
	private void Start()
	{		
		initStart();

        SetSpeedSettings();
		
	}

    /// <summary>
    /// Loads this robot's run speeds and the default durations used to scale animation speed, all
    /// assigned before the base method is called.
    /// </summary>
    protected override void SetSpeedSettings()
    {
        _defaultRunSpeedDurationForAnimSpeedComputing = 0.9f;
        _defaultChargeSpeedDurationForAnimSpeedComputing = 1f;

        _runSpeedDuration = GamePlay.Enemy.ROBOT08RUNSPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
        _runSpeedDurationOnChasing = GamePlay.Enemy.ROBOT_08_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];

        base.SetSpeedSettings();
    }

	private void Update () 
	{
		if(isPaused)
		{
			playIdleAnimationIfNeeded();
			return;
		}

        // When the countdown reaches zero, stun is blocked for MINIMUM_STUN_DELAY_HYBRIDS and the
        // countdown stops.
        if (_startCountTimeToBlockStun)
        {
            _countTimeToBlockStun -= Time.deltaTime;
            if (_countTimeToBlockStun <= 0f)
            {
                _robotControl.blockStunForSec = GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
                _startCountTimeToBlockStun = false;
            }
        }

		// A stun halts the update only while blockStunForSec is not positive; the attack countdown
		// below stays frozen whenever this returns.
		if(_robotControl.killed || (_robotControl.stunTime>0 && _robotControl.blockStunForSec <= 0))
			return ;
		countAttackInterval -= Time.deltaTime;
        // Healing overrides every other state with the looping shield-charge clip.
        if (isHealing)
        {
            playAnimation("taskmaster_shield-charge", GamePlay.Enemy.ROBOT08_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())]
                                                                                , AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
            return;
            
        }
		if(robotCurrentState == 0)
		{
            playAnimation(_myAnimationOnIdle, 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
		}
		else if(robotCurrentState == RobotState.BEING_LIFTED)
		{
			return;
		}
		else
		{	
		 if(robotCurrentState == RobotState.ATTACKING)
		 {
               // The shoot clip plays only once the countdown has run out; until then the
               // attacking robot idles.
               if (countAttackInterval <= 0f)
                {
                     playAnimation("taskmaster_shoot", GamePlay.Enemy.ROBOT08_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())]
                                                                      	   * getAttackSpeedFactor(), AnimationInfo.Enemy.ANIMATION_FADE_SPEED / 2f, WrapMode.Loop);
                }
                else
                {
                     playAnimation(_myAnimationOnIdle, 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
                }
		 }
		 else
		 {

            lookAtProperPosition();
            if (robotCurrentState == RobotState.WALKING)
            {
                // Clip speed follows movement speed and is divided by slowDownFactor; 1.2 with a
                // factor of 2 plays at 0.6.
                float _animSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultRunSpeedDurationForAnimSpeedComputing, _defaultRunAnimSpeed);
                playAnimation("taskmaster_walk", _animSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
            }
            else
            {
                float _animSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultChargeSpeedDurationForAnimSpeedComputing, _defaultChargeAnimSpeed);
                playAnimation("taskmaster_run", _animSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
            }
		}
		}
	}

    /// <summary>
    /// Example: a hit at Time.time 10 blocks taskmaster_walk until 11; other clips are not
    /// affected.
    /// </summary>
    public override bool playAnimation(string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default)
    {
        if (!base.playAnimation(animationName, speed, fadeSpeed, wrapMode))            
        return false;
        if (_getHitLastTime + 1f > Time.time && animationName == "taskmaster_walk")
        return false;
        playExactAnimation(animationName, speed, fadeSpeed);
        return true;
    }
}
