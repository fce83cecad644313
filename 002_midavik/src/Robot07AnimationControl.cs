/*
 * Drives the type 7 robot's (ambusher) animations. Awake sets the stun, damage and idle clip names
 * and starts idle. Start reads run speeds from per-id tables. Each Update either shows idle while
 * paused, or runs the stun-block timer and, if the robot is alive and not stunned, counts down
 * countAttackInterval. It then plays idle, a run scaled to movement speed, or a one-shot shoot
 * clip. Robot07BulletMaker reads countAttackInterval, and when a projectile is fired it resets the
 * interval and writes hasJustGivenShot and timeStampOnLastShooting.
 */
using UnityEngine;

public class Robot07AnimationControl : IRobotAnimationControl
{
    Robot07Control _robot07Control;
    public float ambusherFirstAttackDelay = 0f;
    public float timeStampOnLastShooting = 0f;
    /// <summary>
    /// Set true when the shoot clip is started, and cleared by Robot07BulletMaker once a projectile
    /// is produced.
    /// </summary>
    public bool hasJustGivenShot = false;
    /// <summary>
    /// When true, the shoot clip is not started even after the attack interval has run out.
    /// </summary>
    public bool blockShooting = false;
    
    void Awake()
    {
        initBase("moveRobot07", false);
        _myAnimationStunName = "Ambusher_snowed_border_stunned stand";
        _myAnimationTakingDamageName = "Ambusher_snowed_border_stunned stand";
        _myAnimationTakingDamageFireballName = "Ambusher_snowed_border_hit2 stand";
        _myAnimationOnIdle = "Ambusher_snowed_border_idle stand";
        _robot07Control = this.GetComponent<Robot07Control>();
        
        playAnimation(_myAnimationOnIdle, 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
    }

    void Start()
    {
        initStart();
        SetSpeedSettings();
    }

    protected override void SetSpeedSettings()
    {
        _defaultRunSpeedDurationForAnimSpeedComputing = 1f;
        _defaultChargeSpeedDurationForAnimSpeedComputing = 1f;
      
        _runSpeedDuration = GamePlay.Enemy.ROBOT07RUNSPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
        _runSpeedDurationOnChasing = GamePlay.Enemy.ROBOT_07_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
        
        base.SetSpeedSettings();
    }

    void Update()
    {
        if (isPaused == true)
        {
            playIdleAnimationIfNeeded();
            return;
        }
        
        if (_startCountTimeToBlockStun == true )
        {
            // When this timer reaches zero it sets blockStunForSec once and stops itself, until
            // _startCountTimeToBlockStun is set again.
            _countTimeToBlockStun -= Time.deltaTime;
            if (_countTimeToBlockStun <= 0 )
            {
                _robotControl.blockStunForSec = GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
                _startCountTimeToBlockStun = false;
            }
        }

        // A stun halts the logic below only while blockStunForSec <= 0, so a robot with an active
        // stun block keeps animating.
        if (_robotControl.killed || (_robotControl.stunTime > 0 && _robotControl.blockStunForSec <= 0))
            return;
        
         // The interval counts down in every state, so entering ATTACKING after it has expired
         // starts the shoot clip at once.
         countAttackInterval -= Time.deltaTime;

        if (robotCurrentState == RobotState.IDLE)
        {
            playAnimation(_myAnimationOnIdle, 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
        }
        else
        {
            if (robotCurrentState != RobotState.BEING_LIFTED )
            {
                if (robotCurrentState != RobotState.ATTACKING)
                {
                    // The robot is turned toward its target only while running, not while
                    // attacking.
                    lookAtProperPosition();
                    float currentSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultRunSpeedDurationForAnimSpeedComputing, _defaultRunAnimSpeed);
                    // Dividing by slowDownFactor slows the clip. For example, a computed 1.2 with
                    // slowDownFactor 2 plays at 0.6.
                    playAnimation("Ambusher_snowed_border_run", currentSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
                }
                else if (countAttackInterval <= 0 && blockShooting == false)
                {
                    // Clip speed is the per-id attack speed times getAttackSpeedFactor, and
                    // WrapMode.Once plays it a single time.
                    playAnimation("Ambusher_snowed_border_shoot", GamePlay.Enemy.ROBOT07_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())] * getAttackSpeedFactor(), AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Once);
                    hasJustGivenShot = true;
                }
            }
        }
    }

    
    void onCompleteTweenAnimation()
    {
        
        // When the robot is invisible at the end of a tween, it is stopped.
        if (_robotControl.invisible)
        {
            _robot07Control.stopMe();
            return;
        }
    }

    public override void updateStateOnLiftComplete()
    {
        // The cached state is kept only when a being-lifted clip name is set; otherwise the state
        // falls back to IDLE.
        robotCurrentState = _robot07Control.cachedStateOnBeingLift;
        
        if (_myAnimatonOnBeingLifted != null)
        {
            return;
        }
        robotCurrentState = RobotState.IDLE;
    }
    
    public override bool playAnimation(string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default)
    {
        // The base class acts as a gate: only when it accepts the request is the clip also played
        // through playExactAnimation.
        if (base.playAnimation(animationName, speed, fadeSpeed, wrapMode) == false)
        {
            return false;
        }
        playExactAnimation(animationName, speed, fadeSpeed, false);
        return true;
    }
}
