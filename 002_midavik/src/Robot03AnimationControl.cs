/*
 * Picks this robot type's animation each frame from its state, its pause and stun status, and the
 * distance to the player. In attack it chooses melee when the player is within
 * ROBOT03START_MELEE_SHOOTINGDISTANCE and shoot otherwise. Either attack clip plays only once
 * countAttackInterval has run down, and idle fills the wait. Update lowers that cooldown, and the
 * bullet maker sets it again after each attack. The playAnimation override refuses the walk clip
 * for one second after _getHitLastTime.
 */
using UnityEngine;


public class Robot03AnimationControl:IRobotAnimationControl
{

	
	
	
	#region implemented abstract members of RobotAnimationControl
	void Awake()
	{
		// The idle clip's wrap mode is PingPong, while the movement and attack clips use Loop.
		initBase("moveRobot03", false);
		
		_myAnimationStunName 				= "bigbot_stunned";
		_myAnimationTakingDamageName 		= "bigbot_hit_stunned_zero";
		_myAnimationTakingDamageFireballName= "bigbot_hit01_new";
		_myAnimationOnIdle					= "bigbot_idle";
		
		_getHitLastTime						= 0.0f;
		
		playAnimation(_myAnimationOnIdle, 	1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
	}
		
	void Start()
	{
		initStart();
		SetSpeedSettings();
	}
	
	protected override void SetSpeedSettings()
	{
		_defaultRunSpeedDurationForAnimSpeedComputing  							= 1.9f;
		_defaultChargeSpeedDurationForAnimSpeedComputing 						= 1.0f;
		
		// Run speed and chase speed come from per-ID tables. The chase value is read from the
		// SPEED_UP_FACTOR table.
		_runSpeedDuration						= GamePlay.Enemy.ROBOT03RUNSPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
		_runSpeedDurationOnChasing 				= GamePlay.Enemy.ROBOT_03_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
		
		base.SetSpeedSettings();
	}
	
	void Update()
	{
		if(isPaused)
		{
			playIdleAnimationIfNeeded();
			return;
		}
		
		// This one-shot timer sets blockStunForSec to MINIMUM_STUN_DELAY_HYBRIDS when it expires,
		// then clears its own flag.
		if(_startCountTimeToBlockStun)
		{
			_countTimeToBlockStun															-= Time.deltaTime;
			
			if(_countTimeToBlockStun <= 0.0f)
			{
				_robotControl.blockStunForSec 												= GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
				_startCountTimeToBlockStun													= false;
			}
		}
		
		// A stun only freezes animation while blockStunForSec is zero or less. The cooldown below
		// is also not lowered while killed or stunned, so it pauses.
		if(_robotControl.killed || (_robotControl.stunTime > 0.0f && _robotControl.blockStunForSec <= 0.0f))
		{
			return;
		}
		
		countAttackInterval																	-= Time.deltaTime;
		
		if(robotCurrentState == RobotState.IDLE)
		{
			playAnimation(_myAnimationOnIdle, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
			return;
		}
		
		if(robotCurrentState == RobotState.BEING_LIFTED)
		{
			return;
		}
		
		// Any state other than IDLE, BEING_LIFTED and ATTACKING plays the walk clip. Its speed is
		// scaled to the movement speed and divided by slowDownFactor, so a slowDownFactor of 2
		// halves it.
		if(robotCurrentState != RobotState.ATTACKING)
		{
			lookAtProperPosition();	
			
			float animSpeed                           											= ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultRunSpeedDurationForAnimSpeedComputing, _defaultRunAnimSpeed);
			
			playAnimation("bigbot_walk", 	animSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
			return;
		}
		
		if(robotCurrentState == RobotState.ATTACKING)
		{
			lookAtProperPosition();	
			
			float currentDistToStartShooting 												= Vector3.Distance(_myTransform.position, _player.transform.position);
			
			// Within the melee distance the robot swings, and beyond it the robot shoots. Both
			// attack clips fade in at half the usual fade speed.
			bool shootsWithMelee 															= currentDistToStartShooting <= GamePlay.Enemy.ROBOT03START_MELEE_SHOOTINGDISTANCE[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
			
			if(shootsWithMelee == true)
			{
				if(countAttackInterval <= 0.0f)
				{					
					playAnimation(	"bigbot_melee_attack", 	
									GamePlay.Enemy.ROBOT03_MELEE_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())] * getAttackSpeedFactor(),
									AnimationInfo.Enemy.ANIMATION_FADE_SPEED / 2.0f, 
									WrapMode.Loop);
				}
				else
				{
					playAnimation(_myAnimationOnIdle, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
				}
			}
			else
			{
				if(countAttackInterval <= 0.0f)
				{
					playAnimation(	"bigbot_shoot_new", 	
									GamePlay.Enemy.ROBOT03_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())] * getAttackSpeedFactor(),
									AnimationInfo.Enemy.ANIMATION_FADE_SPEED / 2.0f, 
									WrapMode.Loop);
				}
				else
				{
					playAnimation(_myAnimationOnIdle, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
				}
			}
		}
	}

	public override bool playAnimation(string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default)
	{
		if(base.playAnimation(animationName, speed, fadeSpeed, wrapMode) == false)
		{
			return false;
		}
		
		// If a hit was recorded at t = 10 s, a walk request at 10.6 s is refused and returns
		// false, and one at 11.1 s plays. Other clips are never blocked by this check.
		if(_getHitLastTime + 1.0f > Time.time && animationName == "bigbot_walk")
		{
			return false;
		}
		
		playExactAnimation(animationName, speed, fadeSpeed, true);
		return true;
	}
	
	#endregion
	
}
