/*
 * Drives a robot enemy's movement and animation state: it tracks a RobotState through a guarded
 * property, sends run requests to an IPathFinder and scales their speed by snare, drain and
 * external slow effects. It also plays hit, stun and lift reactions that share the RobotControl
 * stun timer. A subclass must call initBase from its own setup, and initStart then builds the path
 * finder. Until that happens, state changes are dropped and move requests fail. Path-finder events
 * clear the movement lock and turn the robot idle when a move completes, and the pause event
 * caches and restores the current clip. A static registry lets Clean release every instance's
 * clips in one call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IRobotAnimationControl : FMonoBehaviour
{

	/// <summary>
	/// Delay in seconds handed to the coroutine started by playBeingLiftedAnimation before the
	/// path-finding behaviour is told the lift hit is over.
	/// </summary>
	protected const float _SCHEDULE_ACTION_ON_GETTING_HIT_AFTER_LIFT_DELAY = 1.1f;

	public enum RobotState
	{
		IDLE,
		CHASING,
		WALKING,
		ATTACKING,
		BEING_LIFTED,
		DIED
	}

	[HideInInspector]
	public static float ROBOT_RUN_ANIM_GLOBAL_SPEED_FACTOR = 1; 

	[HideInInspector]
	public float countAttackInterval = 0;

	[HideInInspector]
	public static float ROBOT_RUN_ANIM_GLOBAL_SPEED_CHANGE_FACTOR = 0.7f; 

	protected float _cachedStoppedAnimSpeed = -1f;

	[HideInInspector]
	protected float _runSpeedDuration = 1f;

	[HideInInspector]
	protected float _runSpeedDurationOnChasing = 0.8f;

	[HideInInspector]
	protected float _runSpeedDurationOnPatrolling = 1f;

	[HideInInspector]
	protected float _defaultRunAnimSpeed = 1f;

	[HideInInspector]
	protected float _defaultChargeAnimSpeed = 1f;

	[HideInInspector]
	protected float _defaultRunSpeedDurationForAnimSpeedComputing = 1f;

	[HideInInspector]
	protected float _defaultChargeSpeedDurationForAnimSpeedComputing = 1f;
	/// <summary>
	/// Passed unchanged as the rate argument of every MoveToPosition call in runToVector3Position.
	/// </summary>
	public const float ASTAR_RATE = 0;

	[HideInInspector]
	public float currentRunSpeedDuration = 1f;
    public RobotState robotCurrentState {
		get {
			return _robotCurrentState;
		}
		set {
			// DIED is terminal: once set, every later assignment is ignored.
			if (_robotCurrentState == RobotState.DIED)
			{
				return;
			}
			
			// Without a path finder (before initStart), the assignment is dropped and the old
			// state stays.
			if (_pathFinder == null)
			{
				return;
			}
			
			if (value == RobotState.DIED)
			{
				_pathFinder.StopMovement();
				_robotCurrentState = value;
				return;
			}
			
			// ATTACKING and IDLE halt movement; other states shift the collider only when the
			// hybrid flag is on or this is Robot02AnimationControl, moving it forward for CHASING
			// and back for anything else.
			if (value == RobotState.ATTACKING || value == RobotState.IDLE)
			{
				_pathFinder.StopMovement();
			}
            //shift collider front for robot which needs chasing state in order to shift properly.
            else if(IRobotControl.SHIFT_FOR_ALL_HYBRIDS_ON_CHASING || this is Robot02AnimationControl)
            {
                if(value != RobotState.CHASING)
                {
                    _iRobotControl.ShiftColliderBackward();
                }
                else
                {
                    _iRobotControl.ShiftColliderFrontward();
                }
            }

			// Entering IDLE sets the lock flag, so the next runToVector3Position call always asks
			// for a fresh path.
			if (value == RobotState.IDLE)
			{
				_resetLockInMovement = true;
			}

			_robotCurrentState = value;
		}
	}

	
	public static bool restartInProcess = false;
	protected float _getHitLastTime = 0;
	public float lastAttack = 0;
	/// <summary>
	/// While true, runToVector3Position skips its near-duplicate target check; it is cleared only
	/// by a successful path request.
	/// </summary>
	protected bool _resetLockInMovement = false;
	/// <summary>
	/// Static registry filled by initBase and emptied by the static Clean.
	/// </summary>
	protected static List<IRobotAnimationControl> cleanUpList = new List<IRobotAnimationControl>();
	
	protected bool _playShootAnimation = true;
	
	public System.Action additionalActionOnBeingHit;
	
	protected Dictionary<string, string> _animNames = null;

	protected RobotState _robotCurrentState = RobotState.IDLE;
	
	protected bool _shouldTurnIdleOnPause = false;
	protected Vector3 _properLookAtPosition;
	protected IPathFinder _pathFinder;
	
	[HideInInspector]
	public bool lookAround = false;
	[HideInInspector]
	public string myStartPositionString = "";
	
	#region CACHES
	protected Transform _myTransform;
	
	/// <summary>
	/// Starts at (0,0), and goals below 2 on either axis are rejected, so the zero vector never
	/// matches a real goal within 0.2; for example (2,2) is about 2.83 away.
	/// </summary>
	protected Vector2 _lastRunningTarget = new Vector2();
	
	protected Transform _player;

	protected bool _playBeaingHitAnimation = false;
	protected bool _reactionTimeOnPlayerSpotted = false;
	
	#region components
	protected Animation _myAnimation;
	
	protected RobotControl _robotControl;
	protected IRobotControl _iRobotControl;
	#endregion
	#endregion
	
	#region BLOCK STUN
	protected bool _startCountTimeToBlockStun = false;
	protected float _countTimeToBlockStun = 0;
	#endregion
	
	#region MOVEMENT
	protected string _iTweenMoveName = "";
	#endregion
	
	#region ANIMATION PROPERTIES
	protected string _myShootAnimationName = "";
	protected bool _turnBackToShootOnSameAnimationPosition = false;
	protected float _rememberedAnimationTime = 0;
	
	protected string _myAnimationTakingDamageName;
	protected string _myAnimationStunName;
	protected string _myAnimationTakingDamageFireballName;
	protected string _myAnimationOnIdle;
	protected string _myAnimatonOnBeingLifted;
	#endregion
	
	private AnimationPauseContainer _animPauseContainer;
	
	private GameObject _stunEffect;
	private FTimer _stunTimer;
	
	protected void initBase(string iTweenNameString, bool isTurret = false) 
	{
		// Registers this instance so the static Clean can reach it later.
		cleanUpList.Add(this);
		
		if(!isTurret)
		{
			_myTransform = this.gameObject.GetComponent<Transform>();
		}
		_player = Main.GetPlayer().transform;
		
		// The position string plus hash code makes per-instance names; the iTween move name and
		// look-around tween name are built from it so stopping one robot's tween leaves the others
		// alone.
		myStartPositionString = this.transform.position.ToString() + GetHashCode();
		gameObject.name = gameObject.name + myStartPositionString + GetHashCode();
		
		_iTweenMoveName = iTweenNameString + myStartPositionString;
		
		if(!isTurret)
		{
			// Children are tried in the order robot, Robot06, Robot05; a non-turret robot needs at
			// least one of them for GetComponent to work. Turrets skip this and keep _myAnimation
			// null.
			Transform robotChild = transform.Find("robot");
            if(robotChild == null)
            {
                robotChild = transform.Find("Robot06");
            }
            if (robotChild == null)
            {
                robotChild = transform.Find("Robot05");
            }
			_myAnimation = robotChild.GetComponent<Animation>();
		}
		
		_robotControl = this.GetComponent<RobotControl>();
		_iRobotControl = this.GetComponent<IRobotControl>();
		
		ContextPausingManager.getInstance().addEventListener("pause_event", handlePause);
		_animPauseContainer = new AnimationPauseContainer();
		
		int robotIndex = _iRobotControl.robotIndexAccordingToClassName;
		// A negative index selects entry 12 of the robot animation-name table.
		if(robotIndex < 0)
		{
			//fallback robot
			robotIndex = 12;
		}
		_animNames = AnimationInfo.Enemy.ROBOTS_ANIM_NAMES[robotIndex];
	}

	protected virtual void playIdleAnimationIfNeeded()
	{
		if(_shouldTurnIdleOnPause)
		{
			playAnimation(_myAnimationOnIdle, 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.PingPong);
		}
	}

	#region ROTATION
	public void adjustSpeed(bool pForce=false)
    {
		// Runs when forced or when attacking, chasing or walking.
		if(pForce || _robotCurrentState == RobotState.ATTACKING || _robotCurrentState == RobotState.CHASING || robotCurrentState == RobotState.WALKING)
        {
			if(_pathFinder == null)
			{
				return;
			}

			float pFactor = snaringEffectFactor();
			
			// The slow product is inverted so a stronger slow raises the value passed on: duration
			// 0.8, slowDownFactor 1 and a 0.5 snare give 0.8 × 1 × 2 = 1.6. A zero product is left
			// at zero, and the override is then skipped.
			if (pFactor != 0)
			{
				pFactor = 1/pFactor;
			}
			
			float targetPlaySpeed = currentRunSpeedDuration  * _robotControl.slowDownFactor * pFactor;
			if(targetPlaySpeed != 0)
			{
				_pathFinder.OverrideGameObjectSpeed(targetPlaySpeed);
			}
		}
	}

	#endregion

	public override void initStart()
	{
		base.initStart ();
		initPathFinder();
	}
	
	public void stopOnBeingDeath()
	{
		stopPathfinder();
	}
	
	public void stopPathfinder()
	{
		if(_pathFinder != null)
		{
			_pathFinder.StopMovement();
		}
	}

	#region BEING HIT
	public bool isGettingHit()
	{
		return _playBeaingHitAnimation;
	}
	#endregion
	
	#region PAUSING
	protected override void handlePause(CustomEvent e)
	{
		base.handlePause (e);
		
		// Clearing the cached target means the first run request after a pause or resume is never
		// skipped as a duplicate.
		_lastRunningTarget = new Vector2();
		
		// Turrets have no Animation, so they only get the base pause handling.
		if (_myAnimation == null) 
		{
			return;
		}
		
		PauseEvent pause_event = (PauseEvent)e;
		// On a game-over pause, the flag is stored for playIdleAnimationIfNeeded and the clip is
		// neither cached nor restored.
		_shouldTurnIdleOnPause = pause_event.isPauseOnGameOver;
		if(_shouldTurnIdleOnPause)
		{
			return;
		}
		if (isPaused) 
		{
			// cache values:
			_animPauseContainer.cacheLastAnimation( _myAnimation );
		}
		else 
		{
			// restore values:
			_animPauseContainer.restoreLastAnimation( _myAnimation );
		}
		
	}
	#endregion

    #region SETTERS_AND_GETTERS
    public void setProperLookAt(Vector3 pNewProperTarget)
    {
        _properLookAtPosition = pNewProperTarget;
    }
    #endregion
	
	public IPathFinder getPathFinder()
	{
		return _pathFinder;
	}
	
	public void clean()
	{
		_pathFinder.Clean();
	}
	
	private void initPathFinderEvent(CustomEvent e)
	{
		initPathFinder();
	}
	
	/// <summary>
	/// Creates the path finder for this object's ground level and hooks move-complete to turn the
	/// robot idle and move-step to update the look target.
	/// </summary>
	private void initPathFinder()
	{
		
		GroundLevel grLevel = LevelGridControl.getInstance().getGroundLevel(this.gameObject.GetComponent<MBInteractiveObject>().getLevel());
		_pathFinder = new PathFinder(gameObject, this.gameObject.GetComponent<MBInteractiveObject>().interactiveObject.getId(), grLevel);
		
		_pathFinder.addEventListener(PathFinder.PF_MOVE_COMPLETE_EVENT, handlePathFinderCompleteEvent);
		_pathFinder.addEventListener(PathFinder.PF_MOVE_STEP_EVENT, handleRotationOnMoveStepEvent);
	}
	
	protected void lookAtProperPosition()
	{
		// Builds a point straight ahead at the same distance as the target and blends from the
		// target toward it; a larger blend keeps the current facing.
		Vector3 testLookPosition = transform.position;
		float distance = Vector3.Distance(transform.position, _properLookAtPosition);
		testLookPosition += distance * transform.forward.normalized;
		// The blend factor is speed × 0.0001 / deltaTime, so at deltaTime 0.01 it is speed × 0.01,
		// and it grows as frames get shorter. Lerp clamps it to 0..1.
		Vector3 testLookPositionLerped = Vector3.Lerp(_properLookAtPosition, testLookPosition, AnimationInfo.Player.ANIMATION_SMOOTH_ROTATE_TO_TARGET_SPEED * 0.01f * (0.01f/Time.deltaTime));
		// Flattening to the robot's own height keeps LookAt a yaw-only turn.
		testLookPositionLerped.y = transform.position.y;
		
		transform.LookAt(testLookPositionLerped);

	}

	private void handleRotationOnMoveStepEvent(CustomEvent e)
	{
		// While attacking, path steps do not steer the facing.
		if(robotCurrentState == RobotState.ATTACKING)
		{
			return;
		}

        Vector3 pNextPoint = (Vector3)e.getDataAt(0);
		pNextPoint.y = transform.position.y;
        _properLookAtPosition = pNextPoint;
	}

	public void ResetRunSpeed()
	{
		currentRunSpeedDuration = _runSpeedDuration;
	}

	public void SetChasingSpeed()
	{
		currentRunSpeedDuration = _runSpeedDurationOnChasing;
	}

	public void SetPatrollingRunSpeed()
	{
		currentRunSpeedDuration = _runSpeedDurationOnPatrolling;
	}

	/// <summary>
	/// Multiplies in place, so calling it twice applies the global factor twice.
	/// </summary>
	protected virtual void SetSpeedSettings()
	{
		_defaultRunSpeedDurationForAnimSpeedComputing *= ROBOT_RUN_ANIM_GLOBAL_SPEED_FACTOR;
		_defaultChargeSpeedDurationForAnimSpeedComputing *= ROBOT_RUN_ANIM_GLOBAL_SPEED_FACTOR;
		_runSpeedDurationOnPatrolling = GamePlay.Enemy.PATROL_LEADER_SPEED;
		ResetRunSpeed();
	}
	
	#region CACHING RUN TARGET
	/// <summary>
	/// The stun time arrives as object and is unboxed to float, so the caller must pass a boxed
	/// float.
	/// </summary>
	public void stun(object pStunTime)
	{
		// Setting stunTime on RobotControl and the countdown together ties playAnimation's stun
		// gate to the same duration.
		_getHitLastTime = -1;
		_robotControl.blockStunForSec = 0;
		stopAnim();
		playAnimation(_myAnimationTakingDamageFireballName, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 2 , WrapMode.Loop);
		_robotControl.stunTime = (float)pStunTime;
		_countTimeToBlockStun = (float)pStunTime;
		_startCountTimeToBlockStun = true;
		
		showStunEffect ();
		
		// Only one update timer is created per robot; later stuns reuse it until onStunUpdate
		// destroys it.
		if(_stunTimer == null)
		{
			_stunTimer = FTimer.createUpdateTimer(onStunUpdate);
		}
	}
	
	private void showStunEffect()
	{
		// Repeats the factory request until it returns an object; an effect that is already
		// attached is reused.
		while (_stunEffect == null) 
		{
			_stunEffect = GameObjectFactory.getGameObject(PrefabEnum.ROBOTS_STUN, true, null,null,null,null);
		}
		// Sits 1.4 units above the robot and is parented so it follows the robot.
		_stunEffect.transform.position = this.transform.position + Vector3.up*1.4f;
		_stunEffect.transform.parent = this.transform;
	}
	
	private void onStunUpdate()
	{
		// A killed robot only stops the timer; the effect is handed back to the factory only on
		// the branch below.
		if(_robotControl.killed)
		{
			FTimer.destroyTimer(ref _stunTimer);
			return;
		}
		if (this.gameObject == null || _countTimeToBlockStun < 0)
		{
			FTimer.destroyTimer(ref _stunTimer);
			
			if(_stunEffect != null)
			{
				GameObjectFactory.putOffGameObject(PrefabEnum.ROBOTS_STUN, _stunEffect);
			}
			_stunEffect = null;
			
			return;
		}
	}
	private void resetBlockStunCounter(CustomEvent e)
	{
		_robotControl.blockStunForSec = 0;
	}
	#endregion
	
	#region Shooting  animation
	public bool isPlayingAnimation(string animationName)
	{
		return _myAnimation.IsPlaying(animationName);
	}
	
	/// <summary>
	/// The coroutine is stopped and restarted by name, so repeated calls measure the delay from the
	/// latest call.
	/// </summary>
	public void blockShootForSeconds(float delay)
	{
		_playShootAnimation = false;
		StopCoroutine("unblockShoot");
		StartCoroutine("unblockShoot", delay);
	}
	
	private IEnumerator unblockShoot(float delay)
	{
		yield return new WaitForSeconds(delay);
		_playShootAnimation = true;
	}
	
	public bool shootAnimationFinished()
	{
		return _playShootAnimation;
	}
	
	public virtual void rememberCurrentShootAnimationPosition()
	{
		// Needs _myShootAnimationName to name a clip present on _myAnimation.
		_rememberedAnimationTime = _myAnimation[_myShootAnimationName].time;
		
		_turnBackToShootOnSameAnimationPosition = true;
	}
	
	public virtual void onPlayerSpotted(bool isOn)
	{
		// Acts only when the spotted flag changes; spotting stops this robot's named iTween move.
		if(_reactionTimeOnPlayerSpotted == isOn)
		{
			return;
		}
		_reactionTimeOnPlayerSpotted = isOn;
		if(isOn)
		{
			iTween.StopByName(_iTweenMoveName);
		}
		
	}
	#endregion

	#region GENERAL MOVE METHODS
	public virtual bool runToVector3Position(Float2 pGoal, bool pOmitLastNode = false, List<GameObject> pOmitTheseObjects = null)
    {
		
		// Fails while stunned, without a path finder, or when either goal coordinate is below 2.
		if(_robotControl.stunTime > 0)
		{
			return false;
		}
		//fallback. shouldn't occur (!!!)

		if(_pathFinder == null)
		{
			return false;
		}

		if(pGoal.x < 2 || pGoal.y < 2)
		{
			return false;
		}
		
		if(_robotControl.stunTime > 0)
		{
			return false;
		}
		
		// Applies the patrol or chase duration before the duplicate check and adjustSpeed read it.
		setSpeedAccordingToType();
		bool needToResetLock = _resetLockInMovement;
		if(!needToResetLock)
		{
			// Avoids re-pathing toward nearly the same goal: last target (10,10) and goal
			// (10.1,10.1) are about 0.14 apart, under 0.2, so it returns true with no new search.
			if(_robotCurrentState == RobotState.WALKING || _robotCurrentState == RobotState.CHASING)
			{
				if(Vector2.Distance(_lastRunningTarget,new Vector2(pGoal.x, pGoal.y)) < 0.2f)
				{
					return true;
				}
			}
		}
		
		adjustSpeed(false);
		bool pathFound = _pathFinder.MoveToPosition(pGoal, true, ASTAR_RATE, pOmitLastNode, true, pOmitTheseObjects);
		
		if(pathFound)
		{
			_lastRunningTarget = new Vector2(pGoal.x, pGoal.y);
		}
		// A lock that was set clears only after a successful search; a failed one leaves it set
		// for the next call.
		if(needToResetLock)
		{
			_resetLockInMovement = !pathFound;
		}
		return pathFound;
	}

	protected void setSpeedAccordingToType()
	{
		// States other than WALKING and CHASING keep the current run duration.
		switch (_robotCurrentState)
		{
		case RobotState.WALKING:
			SetPatrollingRunSpeed();
			break;
		case RobotState.CHASING:
			SetChasingSpeed();
			break;
		}
	}
	
	
	
	protected void handlePathFinderCompleteEvent(CustomEvent e)
	{
		onCompleteTweenAnimation();
	}
	
    public bool checkMovementLock()
    {
        return _resetLockInMovement;
	}

	#region COMPLETE
	/// <summary>
	/// Writes the field directly, so the setter's stop and collider-shift steps are skipped while
	/// the movement lock is set again.
	/// </summary>
	private void onCompleteTweenAnimation()
	{
		_resetLockInMovement = true;
			
		_iRobotControl.resetRobotControl();
		
		_robotCurrentState = RobotState.IDLE;
	}
	#endregion
	
	#endregion

	#region LOOKING AROUND
	public void startLookingAround()
	{
		if(lookAround)
		{
			return;
		}
		lookAround = true;
		
		// iTween RotateBy counts in whole turns, so Vector3.up spins the robot once around its
		// vertical axis over the alarm look-around time.
		iTween.RotateBy(this.gameObject, iTween.Hash(	"name", "lookAroundRobot" + myStartPositionString,
		                                             	"time", GamePlay.Enemy.LOOKING_AROUND_TIME_ON_ALARM, 
		                                             	"easetype", iTween.EaseType.linear, 
		                                             	"amount", Vector3.up,
		                                             	"oncomplete", "onCompleteTweenAnimationRotate"));
		
	}
	
	
	/// <summary>
	/// Invoked by name through the tween's oncomplete, so a second look-around can start only after
	/// the first one finishes.
	/// </summary>
	private void onCompleteTweenAnimationRotate()
	{
		lookAround = false;
	}
	#endregion
	
	#region ANIMATIONS
	public virtual void stunAfterHitByWind()
	{
		float stunDuration = DevicesLevelValues.WIND_DRAG_STUN_DURATION;
		
		// The hit callback runs before the shield check, so shielded hits still notify listeners.
		if(additionalActionOnBeingHit != null)
		{
			additionalActionOnBeingHit();
		}
		
		if(_robotControl.shield > 0)
		{
			return;
		}
		
		// stunTime is cleared before the clip is played so playAnimation's stun gate does not
		// block it, then set to the new duration.
		_robotControl.stunTime = -1;
		_getHitLastTime = -1;
		_robotControl.blockStunForSec = 0;
		stopAnim();
		playAnimation(_myAnimationTakingDamageFireballName, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 2 , WrapMode.Loop);
		_robotControl.stunTime = stunDuration;
		_countTimeToBlockStun = stunDuration;
		_startCountTimeToBlockStun = true;
	}
	
	public void playBeingHitAnimation(float customDelay = 0.5f)
	{
		if(additionalActionOnBeingHit != null)
		{
			additionalActionOnBeingHit();
		}
		
		if(_robotControl.shield > 0)
		{
			return;
		}
		
		// Unlike the other hit paths, stunTime is not cleared first; during an active stun this
		// damage clip fails playAnimation's gate.
		playAnimation(_myAnimationTakingDamageName, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 2 , WrapMode.Loop);
		_robotControl.stunTime = customDelay;
		_countTimeToBlockStun = customDelay;
		_startCountTimeToBlockStun = true;
	}
	
	public void playBeingHitAnimationFireball(float customDelay = 0.5f)
	{
		// With the global flag on, the caller's delay is replaced by 1.35 seconds.
		if(GameGlobalVariables.STATIC_STUN_ANIM_DURATION)
		{
            customDelay = 1.35f;
		}

        if(additionalActionOnBeingHit != null)
		{
			additionalActionOnBeingHit();
		}
		
		if(_robotControl.shield > 0)
		{
			return;
		}
		
		_robotControl.stunTime = -1;
		_getHitLastTime = -1;
		_robotControl.blockStunForSec = 0;
		stopAnim();
		playAnimation(_myAnimationTakingDamageFireballName, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 2 , WrapMode.Loop);
		_robotControl.stunTime = customDelay;
		_countTimeToBlockStun = customDelay;
		_startCountTimeToBlockStun = true;
	}
	
	public void playStunAnim(float customDelay = 0.5f)
	{
		if(additionalActionOnBeingHit != null)
		{
			additionalActionOnBeingHit();
		}
		
		if(_robotControl.shield > 0)
		{
			return;
		}
		
		_robotControl.stunTime = -1;
		_getHitLastTime = -1;
		_robotControl.blockStunForSec = 0;
		stopAnim();
		playAnimation(_myAnimationTakingDamageFireballName, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 2 , WrapMode.Loop);
		_robotControl.stunTime = customDelay;
		_countTimeToBlockStun = customDelay;
		_startCountTimeToBlockStun = true;
	}
	
	
	
	public void playBeingLiftedAnimation()
	{
		if(_myAnimatonOnBeingLifted == null)
		{
			return;
		}
		// Uses the property, so movement or collider rules apply and a dead robot or one with no
		// path finder keeps its state.
		robotCurrentState = RobotState.BEING_LIFTED;
        _myAnimation.Stop();
        playAnimation(_myAnimatonOnBeingLifted, DevicesLevelValues.WIND_DRAG_AND_DROP_ANIM_DURATION, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 2, WrapMode.Once);
		// The coroutine is stopped and restarted by name, so a new lift resets the 1.1-second
		// wait.
		StopCoroutine("scheduleActionOnGettingHitIncludingStunTime");
		StartCoroutine("scheduleActionOnGettingHitIncludingStunTime", _SCHEDULE_ACTION_ON_GETTING_HIT_AFTER_LIFT_DELAY);
	}
	
	private IEnumerator scheduleActionOnGettingHitIncludingStunTime(float pDelay)
	{
		yield return new WaitForSeconds(pDelay);
		_iRobotControl.getPathFindingBehaviour().actionOnGettingHitAferLift(true);
	}

	public virtual void updateStateOnLiftComplete()
	{
		// Robots with a lifted clip keep their state here; only those without one are set to IDLE.
		if(_myAnimatonOnBeingLifted != null)
		{
			return;
		}
		robotCurrentState = RobotState.IDLE;
	}
	
	private void stopAnim()
	{
		if(_myAnimation != null)
		{
			_myAnimation.Stop();
		}
	}
	
	public virtual bool playAnimation(string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default)
	{
		// Fails on a null or empty name or before the name table is loaded.
		if(animationName == null || animationName.Equals(string.Empty) || _animNames == null)
		{
			return false;
		}
		
		
		// During a stun only the lifted and fireball clips pass. The lifted clip also schedules a
		// return to the fireball loop.
		if(_robotControl.stunTime > 0  )
		{
			handleReturnToPreviousAnimationAfterLifting(animationName, speed,  fadeSpeed, wrapMode);
			
			if( !animationName.Equals(_myAnimatonOnBeingLifted) && !animationName.Equals(_myAnimationTakingDamageFireballName))
			{
				return false;
			}
			
		}
		
		// WrapMode.Default leaves the clip's current wrap mode unchanged.
		if(wrapMode != WrapMode.Default)
		{
            _myAnimation.wrapMode = wrapMode;
        }
        return true;
    }

    protected virtual bool playExactAnimation(string pAnimationName, float pSpeed, float pFadeSpeed , bool pCheckShooting = false)
    {
        _myAnimation[pAnimationName].speed = pSpeed;
        // When shooting is checked, the configured attackShoot clip starts at once; every other
        // clip crossfades over pFadeSpeed.
        if (pCheckShooting)
        {
            string shootAnim = null;
            if (_animNames.ContainsKey("attackShoot"))
            {
                shootAnim = _animNames["attackShoot"];
            }
            if (shootAnim != null && pAnimationName == shootAnim)
            {
                _myAnimation.Play(pAnimationName);
            }
            else
            {
                _myAnimation.CrossFade(pAnimationName, pFadeSpeed);
            }
        }
        else
        {
            _myAnimation.CrossFade(pAnimationName, pFadeSpeed);
        }
        return true;
    }



    //CALL AFTER LIFT TIMEOUT / STATE CHANGE
    protected virtual bool handleReturnToPreviousAnimationAfterLifting(string animationName, float speed, float fadeSpeed, WrapMode wrapMode = WrapMode.Default)
	{
		// Only the lifted clip starts the resume coroutine; restarting it by name makes the latest
		// lift set the wait.
		if(animationName.Equals(_myAnimatonOnBeingLifted))
		{
			CustomEvent e = new CustomEvent("continueStunAnimEvent");
			StopCoroutine("continueStunAnimationAfterBeingLifted");
			StartCoroutine("continueStunAnimationAfterBeingLifted", e);
			return true;
		}
		return false;
	}
	
	
	public IEnumerator continueStunAnimationAfterBeingLifted(CustomEvent e)
	{
		if(_robotControl.stunTime > 0)
		{
			// Waits for the lifted clip's length. Stun is re-checked afterwards because it
			// may have ended during the wait.
			yield return new WaitForSeconds(_myAnimation[_myAnimatonOnBeingLifted].length);
		}
		if(_robotControl.stunTime > 0)
		{
			// Falls back to the looping fireball damage clip for the rest of the stun.
			playAnimation(_myAnimationTakingDamageFireballName, 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 2 , WrapMode.Loop);
		}
	}
	#endregion
	
	#region When robot has distance attack method should return true only if true player is in range of distance attack.
	public virtual bool canIUseDistanceAttack()
	{
		// The base class always allows it; ranged subclasses override.
		return true;
	}
	#endregion

	#region CLEAN_UP
	public static void Clean()
	{
		// During a restart, clips are kept, but the registry is replaced either way.
		if (!restartInProcess) 
		{
			foreach(IRobotAnimationControl control in cleanUpList)
			{
				control.DestroyClips();
			}
		}
		cleanUpList = new List<IRobotAnimationControl>();
	}
	/// <summary>
	/// Empty hook for subclasses that own clips.
	/// </summary>
	protected virtual void DestroyClips()
	{
		
	}
	#endregion
	protected virtual float ComputeAnimSpeedAccordingToCurrentMovementSpeedAndDefaultAnimSpeed(float defaultSpeedDurationForAnimSpeedComputing, float defaultAnimSpeed)
	{
		// A shorter current run duration raises the anim speed: default duration 1, current 0.8
		// and default speed 1 give 1 + 0.2 × 0.7 = 1.14, then times the slow product.
		float moveSpeedChange = defaultSpeedDurationForAnimSpeedComputing - currentRunSpeedDuration;
		float returnSpeed = defaultAnimSpeed + moveSpeedChange*ROBOT_RUN_ANIM_GLOBAL_SPEED_CHANGE_FACTOR;
		returnSpeed *= snaringEffectFactor();
		// A change in result re-forces adjustSpeed so the path finder's move speed stays in step
		// with the animation.
		if(_lastSpeed != returnSpeed)
		{
			adjustSpeed(true);
		}
		_lastSpeed = returnSpeed;
		return returnSpeed;
		
	}
	
	private float snaringEffectFactor()
	{
		// Each active effect multiplies in; with only snare and drain active, values of 0.5 each
		// would give 0.25.
		float pFactor = _robotControl.isAffectedBySnaring ? DevicesLevelValues.EARTH_SNARE_POWER : 1;
		pFactor *= _robotControl.isAffectedByDrain ? DevicesLevelValues.DRAIN_SLOW_POWER : 1;
		pFactor *= _robotControl.isAffectedByExternalSlow ? _robotControl.externalSlowFactor : 1;
		return pFactor;
	}

	/// <summary>
	/// Starts at 1000 so the first computed speed differs from it and forces a speed adjustment.
	/// </summary>
	private float _lastSpeed = 1000;

	private void OnDestroy()
	{
		// Unregisters the pause handler so the pausing manager stops calling into a destroyed
		// robot.
		ContextPausingManager.getInstance().removeEventListener("pause_event", handlePause);
		if(_animPauseContainer != null)
		{
			_animPauseContainer.clean();
		}
	}

	public virtual float getAttackSpeedFactor()
	{
		// Same pattern as snaringEffectFactor, but using the attack-speed values for each effect.
		float attackSpeedMulFactor = _robotControl.isAffectedBySnaring ? DevicesLevelValues.EARTH_SNARE_ATTACK_SPEED : 1;
		attackSpeedMulFactor *= _robotControl.isAffectedByDrain ? DevicesLevelValues.DRAIN_SLOW_ATTACK_SPEED : 1;
		attackSpeedMulFactor *= _robotControl.isAffectedByExternalAttackSpeedSlow ? _robotControl.externalAttackSpeedSlowFactor : 1;
		return attackSpeedMulFactor;
	}
}
