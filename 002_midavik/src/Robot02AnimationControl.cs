/*
 * Drives the animations of the robot whose clips are named priest, choosing idle, walk, run or
 * melee each frame from robotCurrentState. Clip speed is scaled by movement speed, slow-down and
 * attack speed. The shared base class does the speed setup, and playAnimation passes each clip on
 * to playExactAnimation only when the base accepts it.
 */
using UnityEngine;

public class Robot02AnimationControl : IRobotAnimationControl
{

    // Use this for initialization
    void Awake()
    {
        initBase("moveRobot02", false);
        _myShootAnimationName = "priest_melee";
        _myAnimationStunName = "priest_stunned";
        _myAnimationTakingDamageName = "priest_get_hit_beam";
        _myAnimationTakingDamageFireballName = "priest_get_hit_fireball";
        _myAnimationOnIdle = "priest";
        // The idle pose plays ping-pong as soon as the object wakes.
        playAnimation(_myAnimationOnIdle, 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
    }

    // Use this for initialization
    void Start()
    {
        initStart();

        SetSpeedSettings();
    }

    protected override void SetSpeedSettings()
    {
        // Reference durations that are set before base.SetSpeedSettings runs, which reads them
        // together with the per-robot speeds.
        _defaultRunSpeedDurationForAnimSpeedComputing = 1.4f;
        _defaultChargeSpeedDurationForAnimSpeedComputing = 0.7f;

        _runSpeedDuration = GamePlay.Enemy.ROBOT02RUNSPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
        _runSpeedDurationOnChasing = GamePlay.Enemy.ROBOT_02_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];

        base.SetSpeedSettings();
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused)
        {
            playIdleAnimationIfNeeded();
            return;
        }

        // This countdown runs before the killed and stun checks, so it keeps going while stunned.
        // When it ends it sets the stun block once and stops.
        if (_startCountTimeToBlockStun)
        {
            _countTimeToBlockStun -= Time.deltaTime;
            if (_countTimeToBlockStun <= 0)
            {
                _robotControl.blockStunForSec = GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
                _startCountTimeToBlockStun = false;

            }
        }

        if (_robotControl.killed) return;
        // A stunned robot freezes unless the stun is currently blocked.
        if (_robotControl.stunTime > 0 && _robotControl.blockStunForSec <= 0) { return; }

        countAttackInterval -= Time.deltaTime;

        if (robotCurrentState == RobotState.IDLE)
        {
            playAnimation(_myAnimationOnIdle, 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
            return;
        }

        if (robotCurrentState == RobotState.BEING_LIFTED) { return; }

        if (robotCurrentState != RobotState.ATTACKING)
        {
            lookAtProperPosition();

            if (robotCurrentState == RobotState.WALKING)
            {
                float speedAnimValue = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultRunSpeedDurationForAnimSpeedComputing, _defaultRunAnimSpeed);
                // Dividing by slowDownFactor slows the clip. Example: an anim speed of 1.2 with a
                // factor of 2 plays at 0.6.
                playAnimation("priest_walk", (speedAnimValue / _robotControl.slowDownFactor), AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
            }
            else
            {
                // Any moving state other than WALKING uses the run clip with the charge reference
                // values.
                float speedAnimValue = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultChargeSpeedDurationForAnimSpeedComputing, _defaultChargeAnimSpeed);
                playAnimation("priest_run", (speedAnimValue / _robotControl.slowDownFactor), AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
            }
        }
        else
        {
            // Example: a per-robot attack speed of 1 and an attack speed factor of 1.5 play melee
            // at 1.3 * 1 * 1.5 = 1.95.
            playAnimation("priest_melee", 1.3f * GamePlay.Enemy.ROBOT02_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())] * getAttackSpeedFactor(), AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
        }
    }

    override public bool playAnimation(string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default)
    {
        // If the base rejects the request, nothing is forwarded and false is returned.
        if (!base.playAnimation(animationName, speed, fadeSpeed, wrapMode)) { return false; }

        playExactAnimation(animationName, speed, fadeSpeed, false);
        return true;
    }
}
