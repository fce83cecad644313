/*
 * Picks this robot type's animation each frame. Its attack mixes two clips, and movement is split
 * between walking and running. Update has the same preamble as the other robot animation controls.
 * It handles pause, the one-shot stun-block timer, and the freeze while killed or stunned, and it
 * lowers countAttackInterval. In attack the robot picks one of two attack clips at random, but
 * only once the current clip's length has elapsed and only while the cooldown runs, so a clip
 * never changes mid-attack. rememberCurrentShootAnimationPosition records which attack clip is
 * playing and where. The playAnimation override delegates to base and then plays the exact clip.
 */
using System;
using UnityEngine;

public class Robot04AnimationControl:IRobotAnimationControl
{
	
	#region implemented abstract members of RobotAnimationControl
	
	void Awake()
	{
		initBase("moveRobot04", false);
		
		_myAnimationStunName 				= "hybrid_scout_stunned";
		_myAnimationTakingDamageName 		= "hybrid_scout_MAX_hit02_new";
		_myAnimationTakingDamageFireballName= "hybrid_scout_MAX_hit01_new";
		_myAnimationOnIdle					= "hybrid_scout_MAX_idle";
		
		playAnimation(_myAnimationOnIdle, 	1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
		
		// The first attack clip is preset, with its countdown set to that clip's length.
		_countTimeToChangeAttackAnimation 	= _myAnimation["hybrid_scout_MAX_attack 2_new"].length;
		_currentAnimationName				= "hybrid_scout_MAX_attack 2_new";
	}
		
	void Start()
	{
		initStart();
		SetSpeedSettings();
	}
	
	protected override void SetSpeedSettings()
	{
		// The walk reference duration of 0.65 and the charge reference duration of 0.35 feed the
		// animation speed scaling for the walk and run clips.
		_defaultRunSpeedDurationForAnimSpeedComputing  							= 0.65f;
		_defaultChargeSpeedDurationForAnimSpeedComputing 						= 0.35f;
		
		_runSpeedDuration						= GamePlay.Enemy.ROBOT04RUNSPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
		_runSpeedDurationOnChasing 				= GamePlay.Enemy.ROBOT_04_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
		
		base.SetSpeedSettings();
	}
	
	void Update()
	{
		if(isPaused)
		{
			playIdleAnimationIfNeeded();
			return;
		}
		
		if(_startCountTimeToBlockStun)
		{
			_countTimeToBlockStun															-= Time.deltaTime;
			
			if(_countTimeToBlockStun <= 0.0f)
			{
				_robotControl.blockStunForSec 												= GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
				_startCountTimeToBlockStun													= false;
			}
		}
		
		// While stunned with no stun block, nothing plays and the cooldown does not drop.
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

		if(robotCurrentState == RobotState.ATTACKING)
		{
			// A new clip is chosen only while the cooldown is above zero, when idle is playing. A
			// draw above 0.5 picks attack 2 and anything else picks attack 1.
			if(_countTimeToChangeAttackAnimation <= 0.0f && countAttackInterval > 0.0f)
			{
				float rand 		= UnityEngine.Random.Range(0.0f, 1.0f);
				_currentAnimationName = rand > 0.5f ? "hybrid_scout_MAX_attack 2_new" : "hybrid_scout_MAX_attack1_new";
				_countTimeToChangeAttackAnimation = _myAnimation[_currentAnimationName].length;
			}
			
			if(countAttackInterval <= 0.0f)
			{					
				// The attack speed is 1.7 times the per-ID attack speed times the attack speed
				// factor. With a table value of 1 and a factor of 1, that is 1.7.
				playAnimation(	_currentAnimationName, 	
								1.7f * GamePlay.Enemy.ROBOT04_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())] * getAttackSpeedFactor(),
								AnimationInfo.Enemy.ANIMATION_FADE_SPEED, 
								WrapMode.Loop);
			}
			else
			{
				playAnimation(_myAnimationOnIdle, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
			}
			
			// This counts down only in the attacking state, so the clip length is measured in
			// attack time.
			_countTimeToChangeAttackAnimation -= Time.deltaTime;
		}
		else
		{
			lookAtProperPosition();	
			
			float animSpeed;
			
			// WALKING uses the walk clip with the run reference duration. Every other moving state
			// uses the run clip with the charge reference duration.
			if(robotCurrentState == RobotState.WALKING)
			{
				animSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultRunSpeedDurationForAnimSpeedComputing, _defaultRunAnimSpeed);
				playAnimation("hybrid_scout_walk_final", animSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
			}
			else
			{
				animSpeed														= ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultChargeSpeedDurationForAnimSpeedComputing, _defaultChargeAnimSpeed);
				playAnimation("hybrid_scout_run", 								animSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
			}
		}
	}
	
	public override void rememberCurrentShootAnimationPosition()
	{
		// If attack 2 is not playing, attack 1 is assumed. The saved time is read from whichever
		// clip was picked.
		_rememberedAnimationName 												= _myAnimation.IsPlaying("hybrid_scout_MAX_attack 2_new") == true ? "hybrid_scout_MAX_attack 2_new" : "hybrid_scout_MAX_attack1_new";
		_rememberedAnimationTime 												= _myAnimation[_rememberedAnimationName].time;
		
		_turnBackToShootOnSameAnimationPosition 								= true;
	}
	
	public override bool playAnimation(string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default)
	{
		if(base.playAnimation(animationName, speed, fadeSpeed, wrapMode) == false)
		{
			return false;
		}
		
		playExactAnimation(animationName, speed, fadeSpeed, false);
		return true;
	}
	
	#endregion
	
	
	
	
	
	
	
	
	
	
	//********************************************************************
	//********************************************************************
	// FIELDS
	//********************************************************************
	//********************************************************************
	
	string 					_currentAnimationName;
	/// <summary>
	/// This is reset to the chosen clip's length and lowered each attacking frame. When it is at
	/// zero or below, the next cooldown can pick a new clip.
	/// </summary>
	float					_countTimeToChangeAttackAnimation;
	/// <summary>
	/// This is set only by rememberCurrentShootAnimationPosition, together with
	/// _rememberedAnimationTime.
	/// </summary>
	string					_rememberedAnimationName;
	
}
