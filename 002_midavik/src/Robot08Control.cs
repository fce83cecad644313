/*
 * Controls a support robot that patrols until alarmed and then, on each pathfinding update, either
 * backs away from the player or restores the shields of other robots nearby. The update path runs
 * from asyncPathFindingUpdateCalledFromAStarEnemyController through cheackInitialConditions into
 * updatePositionWhenPlayerIsInRange, which picks runAwayFromPlayer or supportOthers. Both read a
 * cached list of nearby robots, sorted nearest first and rebuilt every 1.5 s. Shield is actually
 * added from an animation event through showHealingEffect, which draws spiral effects from a
 * static pool shared by every instance and emptied by CleanPooler. The HEAL task state lasts 2.5 s
 * through a coroutine, and while it holds both movement routines return early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Robot08Control : IRobotControl {

	//consts
	private const float _SPIRAL_CIRCLE_EFFECT_DURATION_FACTOR = 0.8f;


	//onState
	private const float _animLength = 4.5f;
	Robot08BulletMaker _robot08BulletMaker;
	Main _main;
	/// <summary>
	/// Other robots within 10 units on the same ground level, sorted nearest first when rebuilt.
	/// Index 0 is treated as the nearest, and a destroyed entry at index 0 forces a rebuild.
	/// </summary>
	List<GameObject> _currentHybridsAroundMe;
	MyGameObjectComparer _myGameObjectComparer;
	Transform _player;
	/// <summary>
	/// Stays true until the first alarmed update, so the spotted sound plays once per instance.
	/// </summary>
	bool playSoundSpotted = true;

	/// <summary>
	/// Countdown in seconds. Once it drops below zero the hybrid list is rebuilt and the countdown
	/// is reset to 1.5.
	/// </summary>
	float _udpateHybridsAroundCounter;
	/// <summary>
	/// Starts negative so the first retreat update computes a target right away.
	/// </summary>
	float _tryToFindNextFreeTileCounter = -1f;

	/// <summary>
	/// Static, so it is shared by all instances. Awake creates it whenever it is null.
	/// </summary>
	private static FPool<SpiralEffect> _healingEffect;

	/// <summary>
	/// Current retreat target on the ground plane, where y holds the world z coordinate.
	/// </summary>
	Float2 _nextPosition;
	/// <summary>
	/// Angle step of the direction search. Each step turns 40 / 6.2831855, about 6.37 degrees, to
	/// each side.
	/// </summary>
	float _checkDirDensity = 40f;

	/// <summary>
	/// Robot being walked toward when no one in the support radius needs shield. While it is set,
	/// updatePositionWhenPlayerIsInRange skips strike detection. turnOnHealing clears it.
	/// </summary>
	GameObject _goSupportHybridWhenThereIsNoOneInArea;
	/// <summary>
	/// Countdown before runToNearestHybridThatIsVisibleButTooFarToBeHealed picks a target again or
	/// retries pathing.
	/// </summary>
	float _tryToFindNextFreeTileCounterNearestHybrid;

	//proper angle of chasing
	float? _lastProperAngleOfChasing;
	/// <summary>
	/// Countdown of a short random pause during which the retreat keeps the robot idle.
	/// </summary>
	float _lastStop;

	TaskMasterStates _taskMasterState;

	/// <summary>
	/// 10 - 0, if equal to 10 keeping player on distance must be increased
	/// 0 - 10 keeping player in distance must be decresed
	/// </summary>
	float _aggressionRatio;

	/// <summary>
	/// Caches components and the player, sets the state to IDLE and creates the shared effect pool
	/// if it is missing.
	/// </summary>
	private void Awake() {
		initBase();
		_myGameObjectComparer = new MyGameObjectComparer(transform);
		_taskMasterState = TaskMasterStates.IDLE;
		_player = Main.GetPlayer().transform;
		_currentHybridsAroundMe = new List<GameObject>();
		_robotSoundControl = gameObject.GetComponent<RobotSoundControl>();
		_robot08BulletMaker = gameObject.GetComponent<Robot08BulletMaker>();
		_robotSoundControl = GetComponent<RobotSoundControl>();
		_robotAnimationControl = GetComponent<Robot08AnimationControl>();
		_main = Main.getInstance();
		// The pool is static, so only an instance that finds it null, the first after start or
		// after CleanPooler, builds it.
		if(_healingEffect == null) {
			_healingEffect = new FPool<SpiralEffect>(fillSpiralEffectPoolFunc,hideSpiralEffectInPooler,10);
		}
		_robotIndexAccordingToClassName = 8;
	}

	/// <summary>
	/// This function is called when a level is changed/restarted
	/// It is called in order to clean the FPooler that holds effects belonging to robot08 control
	/// </summary>
	public static void CleanPooler() {
		// Setting it to null makes the next Awake build a fresh pool for the new level.
		_healingEffect = null;
	}


	private static SpiralEffect fillSpiralEffectPoolFunc() {
		// Loads the fx_spiral prefab from Resources and instantiates a new copy each time the pool
		// needs one.
		SpiralEffect retSpiralEffectRet = ((GameObject)GameObjectFactory.InstantiateWithDebug(Resources.Load("-Effects/TaskMasterEffect/fx_spiral"))).GetComponent<SpiralEffect>();
		return retSpiralEffectRet;
	}

	private static void hideSpiralEffectInPooler(SpiralEffect pEffect) {
		pEffect.turnOff(false);
	}


	private void Start() {
		initRobotStart();
		// Hooks stun handling so that a hit cancels healing.
		_robotAnimationControl.additionalActionOnBeingHit = actionOnStun;
	}

	private void actionOnStun() {
		((Robot08AnimationControl)_robotAnimationControl).isHealing = false;
		// Resetting to IDLE lets the next supportOthers call choose again instead of waiting out
		// the HEAL coroutine.
		_taskMasterState = TaskMasterStates.IDLE;
	}

	protected override void fillBehaviours(){
		IPathFindingEnemyBehaviours.TypeOfEnemy type = IPathFindingEnemyBehaviours.TypeOfEnemy.ONLY_RANGE_WEAPON;
		EnemyInternalSettings tempettings = new EnemyInternalSettings(); 
		// Every setting is read from a per-robot table indexed through getMyIDInArray(_myID).
		tempettings.startShootingDistance = GamePlay.Enemy.ROBOT08_START_SHOOTING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)];
		tempettings.delayBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT08[GamePlay.Enemy.getMyIDInArray(_myID)];
		tempettings.reactionDelay = GamePlay.Enemy.REACTION_DELAY_ROBOT08[GamePlay.Enemy.getMyIDInArray(_myID)];
		tempettings.energyDrop = GamePlay.Enemy.ROBOT08_ENERGY_DROP[GamePlay.Enemy.getMyIDInArray(_myID)];
		tempettings.incrementStatisticOnDestroy = incremenetStatisticOnDestroy;
		tempettings.increaseDetectedPlayerCounter = increaseDetectedPlayerCounter;
		tempettings.chaseDuration = GamePlay.Enemy.ROBOT_08_CHASE_DURATION[GamePlay.Enemy.getMyIDInArray(_myID)];
		_pathfindingBehaviour = new PathFindingShotersAndMelee(gameObject,type,tempettings);
	}

	/// <summary>
	/// While the animation reports healing, playerIsShootingMe returns before alarming the patrol
	/// or moving.
	/// </summary>
	bool omitRunningOnShootByPlayerWhileHealing() {
		if(_robotAnimationControl == null)
			return false;
		return ((Robot08AnimationControl)_robotAnimationControl).isHealing;
	}

	void increaseDetectedPlayerCounter() {
		JSCallControl.statistics.enemiesStatistic[11].detected_player ++;
	}
	void incremenetStatisticOnDestroy() {
		JSCallControl.statistics.enemiesStatistic[11].overcharged ++;
	}



	public override void assignUniformSettings() {
		uniformRobotSpeedUpFactor = GamePlay.Enemy.ROBOT_08_SPEED_UP_FACTOR;
	}
	public override void setTheSettingsInRobotControl() {
		_robotControl.maxHealth = GamePlay.Enemy.ROBOT08_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.scoreForThisElement = GamePlay.Score.SCORE_ON_ROBOT08_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.inithealthBar();
		// Shield starts at initialShieldValue. maxShieldValue is the cap that healing here clamps
		// to.
		_robotControl.shield = _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_08_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.maxShieldValue = GamePlay.Enemy.ROBOT_08_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
	}

	public override void asyncPathFindingUpdateCalledFromAStarEnemyController() {
		if (!cheackInitialConditions()){
			return;
		}
		// Seeing the player or being alarmed latches patrolAlarmed. Nothing in this class sets it
		// back to false, so once alarmed this method stops calling the patrol routine.
		if (_robotLineOfSightObject.isSeeingPlayer()){
			patrolAlarmed = true;
		}
		
		if (iAmAlarmed){
			patrolAlarmed = true;
		}
		
		// Patrols only while the player is out of view, the robot did not respawn from an ambush
		// and no alarm is set.
		if (!playerInView && isntRespawnedFromAmbush && !patrolAlarmed){
			//casual patrolling
			_pathfindingBehaviour.updatePositionsPatrol();
		}else{
			if (playSoundSpotted){
				_robotSoundControl.playSoundAlt("RobotOnHostileSpot");
				playSoundSpotted = false;
			}
			
			patrolAlarmed = true;
			if (_robotLineOfSightObject.isSeeingPlayer()){
				alarmMyPatrol();
			}
			_backtoWorkPlayed = false;
			updatePositionWhenPlayerIsInRange();
		}
	}

	protected override bool cheackInitialConditions(bool ommitStopHybrid=false){
		if (_pathfindingBehaviour == null)
			return false;
		
		// Blocks movement when moves are blocked, the game is over, a menu is open, an unblocked
		// stun is running, the robot is killed or it is still in its reaction delay. Unless told
		// otherwise, the robot is also set idle.
		if (_blockMoveForSeconds || GameGlobalVariables.GAME_OVER || GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn() || ((_robotControl.stunTime > 0f && _robotControl.blockStunForSec <= 0f) || _robotControl.killed || reactionTimeOnPlayerSpotted)){
			if (!ommitStopHybrid){
				stopMe();
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Idles the robot unless it is being lifted. Firing is switched off only on game over.
	/// </summary>
	public void stopMe(){
		if (_robotAnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.BEING_LIFTED)
			_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
		if(GameGlobalVariables.GAME_OVER){
			_robot08BulletMaker.switchFire(false);
		}
	}

	private bool mayIHealOtherRobot(RobotControl pRobotControl) {
		if(pRobotControl.shield < pRobotControl.maxShieldValue){
			return true;
		}
		return false;
	}


	private bool healOtherRobot(RobotControl pRobotControl) {
		if(pRobotControl.shield < pRobotControl.maxShieldValue){
			// The rate is scaled by deltaTime, so the gain per second equals the table value.
			pRobotControl.shield += GamePlay.Enemy.ROBOT_08_RESTORE_OTHERS_SHIELD_SPEED[GamePlay.Enemy.getMyIDInArray(_myID)] * Time.deltaTime;
			return true;
		}
		return false;
	}


	private void updatePositionWhenPlayerIsInRange(){
		// Retreat is due if the player attacked, or a strike was recorded, within the last 1.5 s.
		bool runAway = !((Time.time - _lastPlayerAttack) > 1.5f);
		// Called only to refresh the cached list. The result is ignored here.
		isSomeoneInRadiusWhoNeedsToBeHealed();
		if(_robotControl.shield >= _robotControl.maxShieldValue){
			// With its own shield full and no robots around, the robot has nothing to do but
			// retreat.
			runAway |= _currentHybridsAroundMe.Count == 0;
		}

		if(runAway){
			runAwayFromPlayer();
		}else{
			// Aggression grows by 1 per second while supporting, up to half the keep distance. For
			// example, with a keep distance of 10 it climbs to 5.
			if (_aggressionRatio < GamePlay.Enemy.ROBOT_08_KEEP_PLAYER_ON_DISTANCE * 0.5f){
				_aggressionRatio += Time.deltaTime;
			}
			supportOthers();
		}

		// Strike detection is skipped while heading to a robot, while someone in radius needs
		// shield, or when the robot's own shield is full.
		if(_goSupportHybridWhenThereIsNoOneInArea != null){
			return;
		}
		if(isSomeoneWhoNeedsToBeHealedAndStillDontHaveFullShield()){
			return;
		}
		if(_robotControl.shield >= _robotControl.maxShieldValue){
			return;
		}
		float tempdist = Vector3.Distance(_player.position, transform.position);
		// A player inside 40% of the keep distance counts as a strike, and the next update then
		// retreats. A keep distance of 10 means within 4 units.
		bool wasStrike = tempdist < GamePlay.Enemy.ROBOT_08_KEEP_PLAYER_ON_DISTANCE * 0.4f;
		if(wasStrike){
			_lastPlayerAttack = Time.time;
		}
	}

	/// <summary>
	/// Walks enemiesOnLevel and robotControlsOnLevel in parallel by index, so both lists must stay
	/// aligned. It skips this robot, null controls and other ground levels.
	/// </summary>
	private List<GameObject> getAllHybridsAccordingToRange() {
		List<GameObject> pRetHybridRet = new List<GameObject>();
		int rLevel = _robotControl.groundLevel.getLevel();
		Vector3 posOfMe = transform.position;
		for(int i = 0; i < _main.enemiesOnLevel.Count;i++){
			if(_main.enemiesOnLevel[i] == gameObject)
				continue;
			if(_main.robotControlsOnLevel[i] == null)
				continue;
			if(_main.robotControlsOnLevel[i].GetComponent<MBInteractiveObject>().getLevel() != rLevel)
				continue;

			// The 10-unit gather radius is separate from the support radius, which callers check
			// afterwards.
			if(Vector3.Distance(_main.robotControlsOnLevel[i].transform.position, posOfMe) <= 10f){
				pRetHybridRet.Add(_main.robotControlsOnLevel[i].gameObject);
			}
		}
		pRetHybridRet.Sort(_myGameObjectComparer);
		return pRetHybridRet;
	}

	private bool isSomeoneInRadiusWhoNeedsToBeHealed() {
		_udpateHybridsAroundCounter -= Time.deltaTime;
		// Rebuilds on the timer, or early if the nearest entry has been destroyed.
		if(_udpateHybridsAroundCounter < 0f || (_currentHybridsAroundMe.Count > 0 && _currentHybridsAroundMe[0] == null)){
			_udpateHybridsAroundCounter = 1.5f;
			_currentHybridsAroundMe = getAllHybridsAccordingToRange();
		}
		// Checks only index 0 against the support radius and relies on the order from the last
		// sort, taken before robots moved.
		return _currentHybridsAroundMe.Count > 0 && _currentHybridsAroundMe[0] != null && 
			Vector3.Distance(_currentHybridsAroundMe[0].transform.position,transform.position)< GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS_GLOBAL[GamePlay.Enemy.getMyIDInArray(_myID)];
	}



	/// <summary>
	/// Determines if in range is hybrid that needs to be healed,
	/// and if there is no others, then we are returning if he is healed fully
	/// </summary>
	private bool isSomeoneWhoNeedsToBeHealedAndStillDontHaveFullShield() {
		// Returns true at the first cached robot inside the support radius whose shield is below
		// its max, and false if there is none.
		RobotControl pRobotControl = null;
		Vector3 _myPos = transform.position;
		for(int i = 0; i < _currentHybridsAroundMe.Count; i++){
			if(_currentHybridsAroundMe[i] == null)
				continue;
			if(Vector3.Distance(_myPos,_currentHybridsAroundMe[i].transform.position) >= GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS_GLOBAL[GamePlay.Enemy.getMyIDInArray(_myID)])
				continue;

			pRobotControl = _currentHybridsAroundMe[i].GetComponent<RobotControl>();
			if(pRobotControl.shield < pRobotControl.maxShieldValue){
				return true;
			}
		}
		return false;
	}

	private void supportOthers() {
		// In HEAL nothing changes until the 2.5 s coroutine or a stun resets the state.
		if (_taskMasterState == TaskMasterStates.HEAL){
			return;
		}
		if(!isSomeoneWhoNeedsToBeHealedAndStillDontHaveFullShield()){
			//he has already full filled shield
			if(_currentHybridsAroundMe.Count == 0){
				if(_robotControl.shield < _robotControl.maxShieldValue){
					//shield is not full, we should start healing
					turnOnHealing();
					return;
				}
			}
			((Robot08AnimationControl)_robotAnimationControl).isHealing = false;
			_taskMasterState = TaskMasterStates.RUN_AWAY_FROM_PLAYER;
			runToNearestHybridThatIsVisibleButTooFarToBeHealed();
			return;
		}


		turnOnHealing();
	}

	/// <summary>
	/// Restarting the named coroutine means repeated calls extend the HEAL period instead of
	/// running several timers.
	/// </summary>
	private void turnOnHealing() {
		_goSupportHybridWhenThereIsNoOneInArea = null;
		_taskMasterState = TaskMasterStates.HEAL;
		((Robot08AnimationControl)_robotAnimationControl).isHealing = true;
		_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
		StopCoroutine("changeTaskMasterState");
		StartCoroutine("changeTaskMasterState");
	}

	IEnumerator changeTaskMasterState() {
		// Returns to IDLE only if the state is still HEAL, so a stun or other change made in the
		// meantime is kept.
		yield return new WaitForSeconds(2.5f);
		if(_taskMasterState == TaskMasterStates.HEAL){
			_taskMasterState = TaskMasterStates.IDLE;
		}
	}

	private GameObject pickNearestHybridWhoDontHaveFullHealedShield() {
		// Distances are measured from the player, so this picks, among robots with shield below
		// max, the one nearest the player.
		Vector3 _myPos = _player.position;
		if(_currentHybridsAroundMe == null || _currentHybridsAroundMe.Count == 0)
			return null;
		// Starting value larger than any realistic distance, so the first candidate always
		// replaces it.
		float minDist = 100000f;
		float tempdist = -1f;
		RobotControl pRobotControl = null;
		int nearIndex = -1;
		for(int i = 0; i < _currentHybridsAroundMe.Count; i++){
			if(_currentHybridsAroundMe[i] == null)
				continue;
			pRobotControl = _currentHybridsAroundMe[i].GetComponent<RobotControl>();
			if(pRobotControl.shield < pRobotControl.maxShieldValue){
				tempdist = Vector3.Distance(_myPos,pRobotControl.transform.position);
				if(tempdist < minDist){
					minDist = tempdist;
					nearIndex = i;
				}
			}
		}
		// Stays -1 when every cached robot is full or destroyed.
		if(nearIndex < 0)
			return null;
		return _currentHybridsAroundMe[nearIndex];
	}

	public override void playerIsShootingMe() {
		// This raises the stop threshold in runAwayFromPlayer to twice the keep distance. With a
		// keep distance of 8, the robot retreats until it is 16 units away, and the threshold then
		// decays at 1 per second.
		_aggressionRatio = GamePlay.Enemy.ROBOT_08_KEEP_PLAYER_ON_DISTANCE;
		_lastPlayerAttack = Time.time;
		if(omitRunningOnShootByPlayerWhileHealing())
			return;
	
		// The player position is rounded to a grid cell on XZ and shared with the patrol.
		_lastSeenPlayerPosition[0] = Mathf.RoundToInt(_player.transform.position.x);
		_lastSeenPlayerPosition[1] = Mathf.RoundToInt(_player.transform.position.z);
		spreadInfoAboutPlayerPositionToMyPatrol(_lastSeenPlayerPosition);		
		playerInView = true;
		patrolAlarmed = true;
		alarmMyPatrol();
		_robotSoundControl.playSoundAlt("GetHit");
		_robotSoundControl.randomizeRobotCommonSoundWithPercentage("RobotElectroSound",25,false);
	}

	private void resetRobotsList() {
		_currentHybridsAroundMe = new List<GameObject>();
	}

	void runToNearestHybridThatIsVisibleButTooFarToBeHealed() {
		// Leaving healing forces the timer negative, so a new target is picked at once.
		_tryToFindNextFreeTileCounterNearestHybrid -= Time.deltaTime;
		if(((Robot08AnimationControl)_robotAnimationControl).isHealing){
			_tryToFindNextFreeTileCounterNearestHybrid = -1f;
		}
		((Robot08AnimationControl)_robotAnimationControl).isHealing = false;
		if(_goSupportHybridWhenThereIsNoOneInArea == null || _tryToFindNextFreeTileCounterNearestHybrid < 0f){
			GameObject pNearObjectGO = pickNearestHybridWhoDontHaveFullHealedShield();
			if(pNearObjectGO == null){
				// If nobody needs shield, the robot heads to a spot 3 units behind the nearest
				// robot, on the side away from the player.
				if(_currentHybridsAroundMe.Count != 0 && _currentHybridsAroundMe[0] != null){
					Vector3 playerPos = _player.position;
					Vector3 hybridPos = _currentHybridsAroundMe[0].transform.position;
					// Example: player at (0,0,0) and robot at (4,0,0) give the spot (7,0,0).
					Vector3 blockingSpot = hybridPos + (hybridPos - playerPos).normalized * 3f;
					
					Float2 abFCSpot = new Float2(blockingSpot.x, blockingSpot.z);
					
					if (!_robotAnimationControl.runToVector3Position(abFCSpot, false)){
						// On a path failure it waits 0.4 to 1.9 s before retrying. An unwalkable
						// spot also empties the cached list until the 1.5 s timer rebuilds it.
						_tryToFindNextFreeTileCounterNearestHybrid = 0.4f + UnityEngine.Random.Range(0f, 1.5f);
						_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
						if(!checkIfMayGoThere(abFCSpot.toVector2())){
							resetRobotsList();
						}
					}else {
						_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.CHASING;
					}

				}else {
					_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
					// With nobody around it idles and stamps the attack time, so the next 1.5 s of
					// updates retreat.
					_lastPlayerAttack = Time.time;
				}
				return;
			}
			_goSupportHybridWhenThereIsNoOneInArea = pNearObjectGO;
		}

		Vector3 taskMasterPos = transform.position;
		Vector3 hRobotPos = _goSupportHybridWhenThereIsNoOneInArea.transform.position;
		// The target is 1.5 units past the chosen robot, on the side away from this robot.
		Vector3 blSpot = hRobotPos + (hRobotPos - taskMasterPos).normalized * 1.5f;
		
		Float2 abFCSp = new Float2(blSpot.x, blSpot.z);

		if(!_robotAnimationControl.runToVector3Position(abFCSp, false)){
			// Path failure delays the next retry by 0.5 to 0.9 s.
			_tryToFindNextFreeTileCounterNearestHybrid = 0.5f + UnityEngine.Random.Range(0f, 0.4f);
			_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
		}else {
			_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.CHASING;
		}
	}


	/// <summary>
	/// Called from an animation event. It applies shield to this robot and to each cached robot
	/// within the support radius.
	/// </summary>
	public  void healInRangeReleasedFromAnimEvent() {
		//show healing effect
		showHealingEffect(gameObject);
		_robotSoundControl.playRobotCommonSound("RobotCommonShieldUpSound");
		if(_currentHybridsAroundMe.Count == 0)
			return;
		for(int i = 0; i < _currentHybridsAroundMe.Count;i++){
			if(_currentHybridsAroundMe[i] == null)
				continue;
			if(Vector3.Distance(_currentHybridsAroundMe[i].transform.position,transform.position) < GamePlay.Enemy.ROBOT_08_SUPPORT_RADIUS_GLOBAL[GamePlay.Enemy.getMyIDInArray(_myID)])
				showHealingEffect(_currentHybridsAroundMe[i]);
		}
	}

	void showHealingEffect(GameObject pGameObjectToBeHealed) {
		RobotControl rc = pGameObjectToBeHealed.GetComponent<RobotControl>();
		// A robot whose shield is exactly at its max gets nothing. Any overshoot is clamped
		// further down.
		if(rc.shield == rc.maxShieldValue){
			return;
		}
		//show alarm
		rc.startAlarmOnPosition(transform,false);
		// Adds the rate once per event, not scaled by time. For example, a rate of 20 on 90 of 100
		// gives 110, which is clamped to 100.
		rc.shield += GamePlay.Enemy.ROBOT_08_RESTORE_OTHERS_SHIELD_SPEED[GamePlay.Enemy.getMyIDInArray(_myID)];
		showHealingEffect(pGameObjectToBeHealed.transform.position + Vector3.up * 2.5f,pGameObjectToBeHealed.transform);

		if(rc.shield >= rc.maxShieldValue){
			rc.shield = rc.maxShieldValue;
		}
	}

	/// <summary>
	/// Skips a pass when the target already has a child named fx_spiral(Clone). Pool entries come
	/// from that prefab and are parented here. For another robot the loop stops after the first
	/// effect it starts.
	/// </summary>
	void showHealingEffect(Vector3 pInitPos, Transform pTransform) {
		int pMAX_NUM_OF_ANIMATIONS = 10;
		for(int i = 0; i < pMAX_NUM_OF_ANIMATIONS;i++){
			if(pTransform.Find("fx_spiral(Clone)"))
				continue;
			SpiralEffect pSpiralEffect = _healingEffect.getElement();
			// The pool can hand back null or a destroyed object. That pass is skipped.
			if(pSpiralEffect == null || pSpiralEffect.gameObject == null)
				continue;
			pSpiralEffect.initPos = pInitPos;
			pSpiralEffect.transform.parent = pTransform;
	   		pSpiralEffect.runEffect(hideOnTheEnd,i * Time.deltaTime,GamePlay.Enemy.ROBOT08_ATTACK_SPEED[GamePlay.Enemy.getMyIDInArray(_robotControl.getMyID())] * _SPIRAL_CIRCLE_EFFECT_DURATION_FACTOR ,i == 0, pTransform != transform);
			
			if(pTransform != transform)
				break;
		}
	}

	/// <summary>
	/// Completion callback from the effect. Unparenting before pooling means the effect is no
	/// longer destroyed along with the robot it was attached to.
	/// </summary>
	private static void hideOnTheEnd(SpiralEffect pEffect) {
		if(pEffect == null)
			return;
		pEffect.transform.parent = null;
		_healingEffect.addElement(pEffect);
	}


	/// <summary>
	/// Rounds to a grid cell. A cell whose grid value is 27 is rejected, and any other cell passes
	/// only if no interactive object occupies it.
	/// </summary>
	bool checkIfMayGoThere(Vector2 lPosToCheck){
		GroundLevel levelG = _levelGridControl.getGroundLevel(_mbInteractiveObject.getLevel());
		bool pOk = levelG.getLevelGridValueAtPosition(Mathf.RoundToInt(lPosToCheck.x),Mathf.RoundToInt(lPosToCheck.y)) == 27;
		if(pOk){
			return false;
		}
		return levelG.getInteractiveObject(Mathf.RoundToInt(lPosToCheck.x),Mathf.RoundToInt(lPosToCheck.y)) == null;
	}


	/// <summary>
	/// Probes points one unit away, fanning out to both sides of the last good angle or the
	/// player-derived angle, and checks the two sides in random order at each step. It stops at the
	/// first walkable point or when the sweeps meet, and caches the angle it found.
	/// </summary>
	private Vector3 determineProperPositionAccordingToGridOnTheGround() {
		Vector3 lCurrPoss = transform.position;
		Vector3 playerPos = _player.position;
		if(_lastProperAngleOfChasing == null){
			_lastProperAngleOfChasing = FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(playerPos,lCurrPoss);
		}
		float angleDest = _lastProperAngleOfChasing.Value;
		Vector3 returnPos = Vector3.zero;
		float angleDest1 = angleDest;
		float angleDest2 = angleDest;
		Vector2 tempAngle = Vector2.zero;
		bool pOver360 = false;
		while(true){
			bool pRandFirstLeft = UnityEngine.Random.Range(0, 10) % 2 == 0;
            if (pRandFirstLeft)
            {
				// tempAngle holds the absolute XZ probe position, not an angle.
				tempAngle = new Vector2(lCurrPoss.x,lCurrPoss.z) + new Vector2(Mathf.Cos(angleDest1 * Mathf.Deg2Rad), Mathf.Sin(angleDest1 * Mathf.Deg2Rad));
				if (checkIfMayGoThere(tempAngle))
				{
					_lastProperAngleOfChasing = angleDest1;
					break;
				}
				tempAngle = new Vector2(lCurrPoss.x,lCurrPoss.z) + new Vector2(Mathf.Cos(angleDest2 * Mathf.Deg2Rad), Mathf.Sin(angleDest2 * Mathf.Deg2Rad));
				if (checkIfMayGoThere(tempAngle))
				{
					_lastProperAngleOfChasing = angleDest2;
					break;
				}
			}else{
				tempAngle = new Vector2(lCurrPoss.x,lCurrPoss.z) + new Vector2(Mathf.Cos(angleDest2 * Mathf.Deg2Rad), Mathf.Sin(angleDest2 * Mathf.Deg2Rad));
				if (checkIfMayGoThere(tempAngle))
				{
					_lastProperAngleOfChasing = angleDest2;
					break;
				}
				tempAngle = new Vector2(lCurrPoss.x,lCurrPoss.z) + new Vector2(Mathf.Cos(angleDest1 * Mathf.Deg2Rad), Mathf.Sin(angleDest1 * Mathf.Deg2Rad));
				if (checkIfMayGoThere(tempAngle))
				{
					_lastProperAngleOfChasing = angleDest1;
					break;
				}
			}

			angleDest1 += _checkDirDensity / 6.2831855f;
			angleDest2 -= _checkDirDensity / 6.2831855f;

			// Wraps below zero into 0 to 360. pOver360 then flips the comparison that ends the
			// loop.
			if (angleDest2 < 0f)
			{
				pOver360 = true;
				angleDest2 = 360f + angleDest2;
			}
			// Before the wrap angleDest2 stays below angleDest1, so the loop can end only after
			// the wrap, once angleDest1 passes angleDest2.
			bool breakThisLoop = (!pOver360 ? angleDest2 > angleDest1 : angleDest1 > angleDest2);
			if (breakThisLoop)
			{
				// Zeroed when no direction is found, so the check below returns the current
				// position whenever _COLLIDER_OFFSET_FACTOR is positive.
				tempAngle = Vector2.zero;
				break;
			}
			returnPos.x = tempAngle.x + lCurrPoss.x;
			returnPos.z = tempAngle.y + lCurrPoss.z;	
		}

		if (tempAngle.magnitude < _COLLIDER_OFFSET_FACTOR){
			return lCurrPoss;
		}

		// Keeps the current height and takes x and z from the probe.
		return new Vector3(tempAngle.x,lCurrPoss.y,tempAngle.y);
	}


	void runAwayFromPlayer() {
		if (_taskMasterState == TaskMasterStates.HEAL){
			return;
		}

		// Aggression decays by 1 per second toward zero while retreating.
		if (_aggressionRatio > 0f){
			_aggressionRatio -= Time.deltaTime;
		}

		Vector3 mPos = transform.position;
		Vector3 playerPos = _player.position;
		((Robot08AnimationControl)_robotAnimationControl).isHealing = false;
		float currentDist = Vector3.Distance(mPos,playerPos);


		_lastStop -= Time.deltaTime;
		_tryToFindNextFreeTileCounter -= Time.deltaTime;
		// Stops when farther than keep distance plus aggression, or during a random pause of 0 to
		// 0.5 s. Each stop re-arms the pause, so idling comes in short bursts.
		if (currentDist > GamePlay.Enemy.ROBOT_08_KEEP_PLAYER_ON_DISTANCE + _aggressionRatio || _lastStop > 0f){
			//stop
			_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
			_lastStop = UnityEngine.Random.Range(0f, 0.5f);
		}else {
			// Picks a new target when the timer expires or the current one is reached within the
			// collider offset.
			if(_tryToFindNextFreeTileCounter < 0 || Vector3.Distance(new Vector3(_nextPosition.x,transform.position.y,_nextPosition.y),transform.position) < _COLLIDER_OFFSET_FACTOR ){
				Vector3 pProperPostion = determineProperPositionAccordingToGridOnTheGround();
				_nextPosition = new Float2(pProperPostion.x,pProperPostion.z);
				_tryToFindNextFreeTileCounter = _COLLIDER_OFFSET_FACTOR;
			}

			if (!_robotAnimationControl.runToVector3Position(_nextPosition, false)){
				// Reseeds the search start with a random value from 0 to just under 2π, so the
				// next search begins from another direction.
				_lastProperAngleOfChasing = UnityEngine.Random.Range(0, 1000) / 500f * Mathf.PI;
				_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
			}else {
				_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.CHASING;
			}
		}
	}

	Float2 tryToFindAlternativeSpotToRunAwayAccordingToRadiusOfPlayer(float pDeltaTimeToCountPressure) {
		return new Float2(-1,-1);
	}

	/// <summary>
	/// Finds the nearest other robot on the same level by XZ distance, skipping type ID 938. It
	/// returns the grid cell of that robot's single taken tile, or (-1,-1) if there is none.
	/// </summary>
	Int2 getClosestHybridPosition() {
		float supposedDistance = 777f;
		Int2 closestHybridNewSpawnedPosition = new Int2(-1,-1);
		int pLevelOfHybridClosest = _mbInteractiveObject.getLevel();
		MBInteractiveObject tempInt = null;
		int mLengthEnemies = _main.getNumberOfRobots();
		for(int i = 0; i < mLengthEnemies;i++){
			if (_main.enemiesOnLevel[i] == gameObject || _main.enemiesOnLevel[i] == null)
				continue;

			float newDistance = Vector3.Distance(new Vector3(transform.position.x,0,transform.position.z),new Vector3(_main.enemiesOnLevel[i].transform.position.x,0,_main.enemiesOnLevel[i].transform.position.z));
			if(newDistance < supposedDistance){
				if(GameElements.getRobotTypeID(_main.robotControlsOnLevel[i].myID) == 938)
					continue;

				
				tempInt = _main.enemiesOnLevel[i].GetComponent<MBInteractiveObject>();
				List<Int3> takenArea = tempInt.interactiveObject.getCachedTakenArea();
				//Do not take spots that are on another level as hybrid
				if(tempInt.getLevel() != pLevelOfHybridClosest)
					continue;
				// Expects exactly one taken tile. If the list is empty, that robot is skipped.
				FAssert.Assert.isTrue(takenArea.Count == 1);
				if(takenArea.Count == 0)
					continue;
				supposedDistance = newDistance;
				closestHybridNewSpawnedPosition.x = takenArea[0].x;
				closestHybridNewSpawnedPosition.y = takenArea[0].z;
			}
		}
		return closestHybridNewSpawnedPosition;
	}

	/// <summary>
	/// Scans the eight neighbours with i from -1 to 1 outer and j inner, and returns the first one
	/// the reservation manager allows. Otherwise it returns (-1,-1).
	/// </summary>
	int[] findEmptyTileAroundThisTile(int x , int y){
		for(int i = -1; i <= 1; i++){
			for(int j = -1; j <= 1; j++){
				if(i == 0 && j == 0)
					continue;
				if(_gridReservationManager.cheackIfIMayFillTileWithMe(_myID,x + i,y + j,_mbInteractiveObject.getLevel(),gameObject,false)){
					print("found tile: " + (x+i) + " " + (y+j));
					return new int[]{x + i, y + j};
				}
			}
		}
		return new int[]{-1,-1};
	}

	private enum TaskMasterStates {
		IDLE = 0,
		RUN_AWAY_FROM_PLAYER = 1,
		HEAL = 2,
	}

	public void onKilled(bool fromExplosive) {

		addElectricityDependsOnRobotType();
		// Loops the hit animation and schedules the destroy coroutine after 0.75 s.
		_robotAnimationControl.playAnimation("taskmaster_hit1", 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 1f, WrapMode.Loop);
		StartCoroutine("waitForSecondsBeforeDestory",0.75f);
	}

	/// <summary>
	/// Orders objects by ascending distance to the given transform, so List.Sort puts the nearest
	/// first.
	/// </summary>
	public class MyGameObjectComparer :  IComparer<GameObject>{
		Transform _myTransform;
		public MyGameObjectComparer(Transform pMyTransform){
			_myTransform = pMyTransform;
		}

		public int Compare(GameObject x, GameObject y) {
			float xDist = Vector3.Distance(x.transform.position,_myTransform.position);
			float yDist = Vector3.Distance(y.transform.position,_myTransform.position);
			// Equal distances return 0. List.Sort is unstable, so tied robots have no fixed order.
			if(xDist == yDist){
				return 0;
			}
			if(xDist > yDist){
				return 1;
			}
			return -1;
		}
	}
}
