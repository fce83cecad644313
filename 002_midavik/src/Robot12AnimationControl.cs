/*
 * Animates and moves a swarm bot: a short Bezier flight from its spawner, grid movement whose tile
 * reservation follows the spawner's alarm flag, and per-frame clips and crawl sound by state.
 * initBezierFlight starts an update timer; while it exists runToVector3Position refuses to move,
 * and when it ends the bot's control begins registration. The attack clip waits on
 * countAttackInterval, which the bullet maker resets on each hit.
 */
using UnityEngine;
using System.Collections;

public class Robot12AnimationControl : IRobotAnimationControl {
	
	IInteractiveObject _myInteractive;
	private RobotSoundControl _robotSoundControl;
	private bool _moveSoundTriggered = false;
	
	private float _timeStampOnBeginFlight;
	private float _flightTime;
	private FTimer _flightUpdateTimer;
	private FBezierCurve _fBezierFlightCurve;
	private float _flightTimeElapsed;
	/// <summary>
	/// Reservation mode last passed to MoveToPosition; a change triggers unRegister before the next
	/// move.
	/// </summary>
	private bool _lastStateOfTileReservation = true;
	
	private void Awake(){
		
		initBase("moveRobot12", false);
		_myShootAnimationName = "spawnbot_attack";
		_myAnimationStunName = "spawnbot_walk";
		_myAnimationTakingDamageName = "spawnbot_walk";
		_myAnimationTakingDamageFireballName = "spawnbot_walk";
		_myAnimationOnIdle = "spawnbot_walk";
		playAnimation(_myAnimationOnIdle, 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
	}
	
	// Use this for initialization
	void Start () {
		
		_myInteractive = gameObject.GetComponent<MBInteractiveObject>().interactiveObject;
		_robotSoundControl = base.gameObject.GetComponent<RobotSoundControl>();
		initStart();
		SetSpeedSettings();
	}
	
	/// <summary>
	/// Flight lasts 0.5 seconds, measured by summing deltaTime in updateFlight.
	/// </summary>
	public void initBezierFlight(FBezierCurve fBC){
		_flightTimeElapsed = 0f;
		_fBezierFlightCurve = fBC;
		_timeStampOnBeginFlight = Time.time;
		_flightTime = 0.5f;
		_flightUpdateTimer = FTimer.createUpdateTimer(updateFlight);
	}
	
	/// <summary>
	/// Position is set before time advances, with the fraction clamped to 1: at 0.25 s the bot is
	/// at fraction 0.5; on the first frame past 0.5 s it sits at the end point, registration starts
	/// and the timer is destroyed.
	/// </summary>
	private void updateFlight(){
		float fraction = _flightTimeElapsed/_flightTime;
		if (fraction > 1f)
			fraction = 1f;
		gameObject.transform.position = _fBezierFlightCurve.GetPoint(fraction);
		if (_flightTimeElapsed > _flightTime){
			((Robot12Control)_iRobotControl).initBeginRegistration();
			FTimer.destroyTimer(ref _flightUpdateTimer);
			return;
		}
		_flightTimeElapsed += Time.deltaTime;
	}

	//Run to specific position	
	public override bool runToVector3Position(Float2 pGoal, bool pOmitLastNode = false, System.Collections.Generic.List<GameObject> pOmitTheseObjects = null){
		if (_flightUpdateTimer != null) //while flying 
			return false;
		if (_pathFinder == null)
			return false;
		
		// Goals with either coordinate below 2 are refused.
		if (pGoal.x < 2f || pGoal.y < 2f){
			return false;	
		}
		float currentGameObjectSpeed = currentRunSpeedDuration * _robotControl.slowDownFactor;
		if (currentGameObjectSpeed != 0)
			_pathFinder.OverrideGameObjectSpeed( currentGameObjectSpeed ); //the lower, the faster		
		
		setSpeedAccordingToType();
		
		if (_robotCurrentState == RobotState.WALKING && (Vector2.Distance(_lastRunningTarget, new Vector2(pGoal.x, pGoal.y)) < 0.2f))
            return true; //optimize ... since we walk into the same position
		
		
		// When the spawner's alarm flag differs from the last move's reservation mode, the bot
		// unregisters its tiles before moving with the new mode.
		bool myMoveAlarmedValue = ((Robot12Control)_iRobotControl).mySwarmerRobot11Control.swarmersAlarmed;
		if (_lastStateOfTileReservation != myMoveAlarmedValue){
			if (_myInteractive != null)
				_myInteractive.unRegister();
			_lastStateOfTileReservation = myMoveAlarmedValue;
		}
		_lastStateOfTileReservation = myMoveAlarmedValue;
		bool res = _pathFinder.MoveToPosition(pGoal, true, 0f, pOmitLastNode, _lastStateOfTileReservation, pOmitTheseObjects);
        if (res) //if positions was set successfully
            _lastRunningTarget = new Vector2(pGoal.x, pGoal.y); //so it optimize our AI ... we do not need to set running to the same place over and over
        return res;	
	}
	
	protected override void SetSpeedSettings(){
		_defaultRunSpeedDurationForAnimSpeedComputing = 0.9f;
		_defaultChargeSpeedDurationForAnimSpeedComputing = 1.0f;
		_runSpeedDuration = GamePlay.Enemy.ROBOT12RUNSPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
		_runSpeedDurationOnChasing = GamePlay.Enemy.ROBOT_12_SPEED_UP_FACTOR[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())];
		base.SetSpeedSettings();
	}
	
	void Update(){
		
		
		
		if (isPaused){
			playIdleAnimationIfNeeded	();
			return;	
		}			
		// When the countdown ends, stuns are blocked for MINIMUM_STUN_DELAY_HYBRIDS.
		if (_startCountTimeToBlockStun){
			_countTimeToBlockStun -= Time.deltaTime;
			if (_countTimeToBlockStun <= 0){
				_robotControl.blockStunForSec = GamePlay.Enemy.MINIMUM_STUN_DELAY_HYBRIDS;
				_startCountTimeToBlockStun = false;
			}
		} 

		// Killed bots, and stunned ones not stun-blocked, keep their current animation.
		if (_robotControl.killed || (_robotControl.stunTime > 0 && _robotControl.blockStunForSec <= 0f))
			return;
		
		countAttackInterval -= Time.deltaTime;
				
		if (robotCurrentState == RobotState.IDLE){
			_robotSoundControl.stopSoundAlt("Crawl");		
			playAnimation(_myAnimationOnIdle, 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
		}else if (robotCurrentState == RobotState.BEING_LIFTED){
			_robotSoundControl.stopSoundAlt("Crawl");		
		}else if (robotCurrentState != RobotState.ATTACKING){			
			lookAtProperPosition();
			float correctAnimSpeed;
			if (robotCurrentState == RobotState.WALKING){
				correctAnimSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultRunSpeedDurationForAnimSpeedComputing, _defaultRunAnimSpeed);
				playAnimation("spawnbot_walk", correctAnimSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
			}else{
				correctAnimSpeed = ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(_defaultChargeSpeedDurationForAnimSpeedComputing, _defaultChargeAnimSpeed);
				playAnimation("spawnbot_walk", correctAnimSpeed / _robotControl.slowDownFactor, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);					
			}			
			
			//dźwięk !!!!
			handleMovementSoundOnStartMoving();			
		}else{ //attacking:
			// The attack clip plays only once the interval set by Robot12BulletMaker.shootStarts
			// runs out; until then the bot idles.
			if (countAttackInterval <= 0){
				playAnimation(_myShootAnimationName, 1.3f * GamePlay.Enemy.ROBOT12_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())] * getAttackSpeedFactor(), AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
			}else{
				playAnimation(_myAnimationOnIdle, 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);						
			}
		}	
	}
	

	/// <summary>
	/// The flag keeps one sound loop alive; the coroutine replays Crawl every 3 seconds while
	/// walking or chasing and clears the flag when movement stops.
	/// </summary>
	private void handleMovementSoundOnStartMoving (){
		if (_moveSoundTriggered == false){
			_moveSoundTriggered = true;
			_robotSoundControl.playSoundAlt("Crawl", -1, false, false, false, false);
			StartCoroutine("waitBeforeNextMovementSound", 3f);
		}
	}	
	
	
	private IEnumerator waitBeforeNextMovementSound (float delay){
		yield return new WaitForSeconds(delay);
		if (robotCurrentState == RobotState.WALKING || robotCurrentState == RobotState.CHASING){
			_robotSoundControl.playSoundAlt("Crawl", -1, false, false, false, false);
			StartCoroutine("waitBeforeNextMovementSound", delay);
		}else{
			_robotSoundControl.stopSoundAlt("Crawl");
			_moveSoundTriggered = false;
		}		
	}
	
	
	/// <summary>
	/// Plays the exact clip only when the base accepts the request; a refusal is passed on.
	/// </summary>
	public override bool playAnimation (string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default){
		if (base.playAnimation (animationName, speed, fadeSpeed, wrapMode) == false){
			return false;	
		}
		playExactAnimation(animationName, speed, fadeSpeed, false);
		return true;
	}
}
