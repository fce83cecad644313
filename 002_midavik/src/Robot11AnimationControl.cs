/*
 * Sets up the spawner robot's clip names and idle loop in Awake, then fills its speeds in Start
 * from the GamePlay.Enemy tables of its robot ID. Each Update picks one clip: nothing new while
 * paused, killed or stunned, the SHOOT11 clip while isSpawning, and otherwise the idle, run or
 * charge clip by robotCurrentState. The run and charge speeds are scaled to the movement speed and
 * divided by the robot's slow-down factor. The playAnimation override adds a playExactAnimation
 * call once the base accepts the clip.
 */
using UnityEngine;

/// <summary>
/// Animation and movement for the spawner (robot type 11). While isSpawning is set it plays the
/// spawning clip in place of the movement clips.
/// </summary>
public class Robot11AnimationControl : IRobotAnimationControl
{
	/// <summary>
	/// Set from outside this class; Update checks it before robotCurrentState, so it wins over the
	/// idle and movement clips.
	/// </summary>
	public bool isSpawning = false;

	void Awake()
	{
		initBase("moveRobot11");

		_myShootAnimationName = AnimationInfo.Enemy.SHOOT11;
		_myAnimationStunName = AnimationInfo.Enemy.STUN11;
		_myAnimationTakingDamageName = AnimationInfo.Enemy.TAKING_DAMAGE11;
		_myAnimationTakingDamageFireballName = AnimationInfo.Enemy.TAKING_DAMAGE11_FIREBALL;
		_myAnimationOnIdle = AnimationInfo.Enemy.IDLE11;

		// Starts the idle loop at once, so the robot is animated before its first Update.
		playAnimation(_myAnimationOnIdle, 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
	}

	void Start()
	{
		initStart();

		SetSpeedSettings();
	}

	protected override void SetSpeedSettings()
	{
		// Each of these durations goes to
		// ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed in Update, paired
		// with _defaultRunAnimSpeed or _defaultChargeAnimSpeed.
		_defaultRunSpeedDurationForAnimSpeedComputing = 0.95f;
		_defaultChargeSpeedDurationForAnimSpeedComputing = 0.7f;

		// Both speeds come from the same index, the robot ID's position found by getMyIDInArray.
		_runSpeedDuration = GamePlay.Enemy.ROBOT11RUNSPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
		_runSpeedDurationOnChasing = GamePlay.Enemy.ROBOT_11_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];

		// Runs last, after this class has filled its fields.
		base.SetSpeedSettings();
	}

	void Update()
	{
		// Paused robots do no stun countdown and no attack-interval countdown.
		if (isPaused)
		{
			playIdleAnimationIfNeeded();
			return;
		}

		// When the countdown reaches zero, the robot gets a stun block of
		// MINIMUM_STUN_DELAY_HYBRIDS.
		if (_startCountTimeToBlockStun)
		{
			_countTimeToBlockStun -= Time.deltaTime;
			if (_countTimeToBlockStun <= 0)
			{
				_robotControl.blockStunForSec = GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
				_startCountTimeToBlockStun = false;
			}
		}

		// A stun with no block left stops the frame before countAttackInterval is lowered.
		if (_robotControl.killed || (_robotControl.stunTime > 0 && _robotControl.blockStunForSec <= 0))
		{
			return;
		}

		countAttackInterval -= Time.deltaTime;

		if (isSpawning)
		{
			playAnimation(AnimationInfo.Enemy.SHOOT11, 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Once);
		}
		else if (robotCurrentState == IRobotAnimationControl.RobotState.IDLE)
		{
			playAnimation(_myAnimationOnIdle, 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
		}
		else if (robotCurrentState == IRobotAnimationControl.RobotState.BEING_LIFTED)
		{
			// While lifted, the robot neither turns nor switches clips.
			return;
		}
		else
		{
			lookAtProperPosition();

			float defaultSpeed;
			if (robotCurrentState == IRobotAnimationControl.RobotState.WALKING)
			{
				defaultSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultRunSpeedDurationForAnimSpeedComputing, _defaultRunAnimSpeed);
				// With slowDownFactor 2 the run clip plays at half the computed speed.
				playAnimation(AnimationInfo.Enemy.RUN11, defaultSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
			}
			else
			{
				// Any state other than idle, lifted or walking plays the charge clip.
				defaultSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultChargeSpeedDurationForAnimSpeedComputing, _defaultChargeAnimSpeed);
				playAnimation(AnimationInfo.Enemy.CHARGE11, defaultSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
			}
		}
	}

	public override bool playAnimation(string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default)
	{
		// When the base refuses the clip, playExactAnimation is skipped and false is returned.
		if (!base.playAnimation(animationName, speed, fadeSpeed, wrapMode))
		{
			return false;
		}

		playExactAnimation(animationName, speed, fadeSpeed, false);

		return true;
	}
}
