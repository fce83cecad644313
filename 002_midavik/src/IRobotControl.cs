/*
 * Base behaviour for robots that move on the level grid. initBase caches components and
 * singletons, then initRobotStart fills the behaviours, joins the patrol group and rebuilds the
 * capsule collider; initBase must come first because later steps read what it caches. Each AI tick
 * enters through asyncPathFindingUpdateCalledFromAStarEnemyController, which gates on
 * cheackInitialConditions, chooses patrol or pursuit in checkStateChanges, and hands movement to
 * the path-finding behaviour object. Members of a patrol share state through the static group
 * lists in PatrolControl, writing alarms, last-seen player cells and leader hand-over straight
 * into each other's fields. Coroutines time the reaction delay, the stun unblock and the delayed
 * destruction that drops loot.
 */
using UnityEngine;
using System.Collections;
using static GamePlay;
using System.Collections.Generic;

public partial class IRobotControl : FMonoBehaviour {
	/// <summary>
	/// Fraction of the front and back vectors used to move the collider centre; with
	/// Vector3.forward the front shift is (0, 0, 0.2).
	/// </summary>
	protected const float _COLLIDER_OFFSET_FACTOR = 0.2f;
	public static bool _FDebug_CAPSULE_COLLIDERS = false;
	/// <summary>
	/// Guards against stacking shifts: the front shift applies only while this is false, and the
	/// back shift applies only while it is true.
	/// </summary>
	protected bool _isColliderShiftedFrontward = false;
	/// <summary>
	/// Set by playerIsShootingMe to the current time plus a random 0.1 to 1 second offset.
	/// </summary>
	protected float _lastPlayerAttack;
	
	public static bool SHIFT_FOR_ALL_HYBRIDS_ON_CHASING = true;
	#region Path finding

	/// <summary>
	/// Set on every flip between patrol and pursuit; the pursuit branch of the async update alarms
	/// the patrol once and then clears it.
	/// </summary>
	protected bool _firstTimeAfterAlarming;

	protected IPathFindingEnemyBehaviours _pathfindingBehaviour;
	
	protected IRobotAnimationControl _robotAnimationControl;
	protected float[] uniformRobotSpeedUpFactor;
	
	[HideInInspector]
	public bool goToTheLastSeenOilPosition = false;
	[HideInInspector]
	public int[] lastSeenOilPosition;
	[HideInInspector]
	public float countHideTime = 0;
	
	protected MBInteractiveObject _mbInteractiveObject;
	
	#region patrol information
	protected RobotLineOfSightObject _robotLineOfSightObject;
	#endregion
	
	protected GridControl _playerGridControl;

	[HideInInspector]
	public Transform player; 
	protected LevelGridControl _levelGridControl;

	/// <summary>
	/// Own grid cell as [x, z], rounded from the world position by initBase and
	/// updateMyGridPosition.
	/// </summary>
	public int[] _myPosition;

	protected int[] _myStartPosition;
	protected float _countNextAIUpdate;

	[HideInInspector]
	public bool playerInView = false; 

	[HideInInspector]
	public bool goToTheLastSeenPlayerPosition = false; 

	/// <summary>
	/// Player cell as [x, z]; written by this robot and also by patrol mates through
	/// spreadInfoAboutPlayerPositionToMyPatrol and alarmMyPatrol.
	/// </summary>
	public int[] _lastSeenPlayerPosition;
	public float lastAlternativeTarget;

	protected RobotControl _robotControl;

	protected GridReservationManager _gridReservationManager;

	protected bool _backtoWorkPlayed;

	protected RobotSoundControl _robotSoundControl;
	#endregion


	protected GamePlay.Enemy.RobotPath _myWayPointPath;
	protected int _numberOfWayPoints;
	
	/// <summary>
	/// Index of the targeted waypoint in _myWayPointPath.patrolPath; it wraps modulo the path
	/// length.
	/// </summary>
	public int _actualStaticPathNode;
	protected LootControl _lootControl;

	[HideInInspector]
	public float energyOnDrop;

	protected CurrentOmmitNodeTileClass _currentOmmitNodeTileClass;

	[HideInInspector]
	public bool reactionTimeOnPlayerSpotted;

	private bool _iamAlarmed;
	[HideInInspector]
	public bool iAmAlarmed{
		get{
			return _iamAlarmed;
		}
		set{
			// Setting true also restarts the behaviour's last-seen-player timer, which is skipped
			// while no behaviour is assigned; setting false only stores the value.
			if (value && _pathfindingBehaviour != null){
				_pathfindingBehaviour.resetLastTimeOfSeeingPlayer();
			}
			_iamAlarmed = value;
		}
	}

	protected GameStatsManager _gameStatsManager;
	protected bool scoreAdded;
	protected AsyncEnemyCallsController _asyncEnemyCallsController;

	[HideInInspector]
	public int patrolNodeCount;
	
	[HideInInspector]
	public bool isPatrolLeader;
	[HideInInspector]
	public bool isntRespawnedFromAmbush = true;

	private bool _patrolAlarmed;
	[HideInInspector]
	public bool patrolAlarmed{
		get{
			return _patrolAlarmed;
		}
		set{
			_patrolAlarmed = value;
		}
	}
	/// <summary>
	/// While true, cheackInitialConditions fails, so the AI tick does nothing; stop sets it and
	/// unblockMoveAfterSec clears it.
	/// </summary>
	public bool _blockMoveForSeconds;
	protected Vector3 _colliderFrontVec = Vector3.forward;
	protected Vector3 _colliderBackVec = Vector3.back;
	public int _myID = -1;
	[HideInInspector]
	public int patrolGroupId = -1;
	/// <summary>
	/// Starts true so the first checkStateChanges on a calm robot is not treated as a change of
	/// state.
	/// </summary>
	protected bool _lastPatrollingState = true;
	
	/// <summary>
	/// Row of GamePlay.Enemy.ROBOT_CAPSULE_COLLIDER_PARAMS; SetColliderSettings asserts it is above
	/// 0.
	/// </summary>
	protected int _robotIndexAccordingToClassName = -1; 
	
	public int robotIndexAccordingToClassName {get{return this._robotIndexAccordingToClassName;}}
	
	/// <summary>
	/// Disables each child collider named "solidMesh" and measures the rendered height of its
	/// "default" child, clamped to at least 1. A capsule on the root gets radius, height and centre
	/// y from the robot's table row, with the height multiplied by that mesh height. A box collider
	/// is destroyed and replaced by a new capsule with the same radius and height but centre y 0.
	/// Other collider types are left as they are.
	/// </summary>
	protected virtual void SetColliderSettings(){		
		FAssert.Assert.isTrue(this._robotIndexAccordingToClassName > 0);
		
		GameObject solidMeshGameObject = null;
		Collider[] colliders = this.gameObject.GetComponentsInChildren<Collider>();
		foreach(Collider collider in colliders){
			if (collider.gameObject.name.Equals("solidMesh")){
				solidMeshGameObject = collider.gameObject;
				collider.enabled = false;
			}
		}
		
		// Multiplier used when there is no solidMesh or no renderer on it. For example, a 0.6-tall
		// mesh still gives 1, while a 1.8-tall mesh scales the table height by 1.8.
		float lMeshHeight = 1;
		
		if (solidMeshGameObject != null){
			var lMeshDefault = Main.FindGameObject(gameObject.name + "/solidMesh/default");
			MeshRenderer lMeshRenderer = null;
			if (lMeshDefault != null){
				lMeshRenderer = lMeshDefault.GetComponent<MeshRenderer>();
			}
			if (lMeshRenderer != null){
				lMeshHeight = lMeshRenderer.bounds.size.y;
				if (lMeshHeight < 1){
					lMeshHeight = 1;
				}
			}
		}
		
		if (this.gameObject.collider is CapsuleCollider){			
			var lRobotCollider = (this.gameObject.collider as CapsuleCollider);
			
			lRobotCollider.radius = GamePlay.Enemy.ROBOT_CAPSULE_COLLIDER_PARAMS[this._robotIndexAccordingToClassName][GamePlay.Enemy.CAPSULE_COLLIDER_RADIUS_IDX];
			lRobotCollider.height = GamePlay.Enemy.ROBOT_CAPSULE_COLLIDER_PARAMS[this._robotIndexAccordingToClassName][GamePlay.Enemy.CAPSULE_COLLIDER_HEIGHT_IDX] * lMeshHeight;
			lRobotCollider.center = new Vector3(lRobotCollider.center.x, GamePlay.Enemy.ROBOT_CAPSULE_COLLIDER_PARAMS[this._robotIndexAccordingToClassName][GamePlay.Enemy.CAPSULE_COLLIDER_CENER_Y], lRobotCollider.center.z);
		}
		else if(this.gameObject.collider is BoxCollider){			
			var robotBoxCollider = (this.gameObject.collider as BoxCollider);
			
			GameObject.Destroy(robotBoxCollider);
			
			var lRobotCollider = this.gameObject.AddComponent<CapsuleCollider>();
			lRobotCollider.radius = GamePlay.Enemy.ROBOT_CAPSULE_COLLIDER_PARAMS[this._robotIndexAccordingToClassName][GamePlay.Enemy.CAPSULE_COLLIDER_RADIUS_IDX];
			lRobotCollider.height = GamePlay.Enemy.ROBOT_CAPSULE_COLLIDER_PARAMS[this._robotIndexAccordingToClassName][GamePlay.Enemy.CAPSULE_COLLIDER_HEIGHT_IDX] * lMeshHeight;
			lRobotCollider.center = new Vector3(lRobotCollider.center.x, 0, lRobotCollider.center.z);
		}
		
		((InteractiveEnemy)this._mbInteractiveObject.interactiveObject).showColliders();
	}
	
	public void initId(){
		this._myID = this._mbInteractiveObject.interactiveObject.getId();
	}
	
	/// <summary>
	/// Moves the collider centre 0.2 along the front vector only once; repeated calls leave it in
	/// place. A collider that is not a capsule returns before the flag is set. Debug visual parts
	/// move by the same vector so they stay lined up with the collider.
	/// </summary>
	public void ShiftColliderFrontward(){
		if (!this._isColliderShiftedFrontward){
			if (!(gameObject.collider is CapsuleCollider))
				return;
			Vector3 lShiftVector = _colliderFrontVec * _COLLIDER_OFFSET_FACTOR;
			
			if (gameObject.collider is CapsuleCollider)
				(gameObject.collider as CapsuleCollider).center += lShiftVector;
			else if (gameObject.collider is BoxCollider)
				(gameObject.collider as BoxCollider).center += lShiftVector;
			else if (gameObject.collider is SphereCollider)
				(gameObject.collider as SphereCollider).center += lShiftVector;
			
			ColliderFDebugger lColliderDebugger = gameObject.GetComponent<ColliderFDebugger>();
			if(lColliderDebugger)
			{
				if(lColliderDebugger.FDebugCylinderCapsuleColliderPart!=null)
					lColliderDebugger.FDebugCylinderCapsuleColliderPart.transform.localPosition+= lShiftVector;
				if(lColliderDebugger.FDebugSphereCapsuleColliderPart!=null)
					lColliderDebugger.FDebugSphereCapsuleColliderPart.transform.localPosition += lShiftVector; 
				if(lColliderDebugger.FDebugBoxCollider!=null)
					lColliderDebugger.FDebugBoxCollider.transform.localPosition += lShiftVector;
				
			}
			
		}
		this._isColliderShiftedFrontward = true;
		
	}
	
	/// <summary>
	/// Undoes the front shift only while the flag is set, and handles box and sphere colliders as
	/// well as capsules. It always clears the flag, so front followed by back returns the centre to
	/// where it started.
	/// </summary>
	public void ShiftColliderBackward(){		
		if (this._isColliderShiftedFrontward){			
			
			Vector3 lShiftVector = _colliderBackVec * _COLLIDER_OFFSET_FACTOR;
			
			if (gameObject.collider is CapsuleCollider) (gameObject.collider as CapsuleCollider).center += lShiftVector;
			else if (gameObject.collider is BoxCollider) (gameObject.collider as BoxCollider).center += lShiftVector;
			else if (gameObject.collider is SphereCollider) (gameObject.collider as SphereCollider).center += lShiftVector;
			
			ColliderFDebugger lColliderDebugger = gameObject.GetComponent<ColliderFDebugger>();
			if(lColliderDebugger)
			{
				if(lColliderDebugger.FDebugCylinderCapsuleColliderPart!=null)
					lColliderDebugger.FDebugCylinderCapsuleColliderPart.transform.localPosition+= lShiftVector;
				if(lColliderDebugger.FDebugSphereCapsuleColliderPart!=null)
					lColliderDebugger.FDebugSphereCapsuleColliderPart.transform.localPosition+= lShiftVector; 
				if(lColliderDebugger.FDebugBoxCollider!=null)
					lColliderDebugger.FDebugBoxCollider.transform.localPosition+= lShiftVector;
				
			}
		}
		this._isColliderShiftedFrontward = false;
	}
	
	public GamePlay.Enemy.RobotPath getWayPoints(){
		return this._myWayPointPath;
	}

	/// <summary>
	/// Takes the first cell of the cached taken area, so that area must not be empty.
	/// </summary>
	public virtual Int3 getCurrentPosition(){
		return this._mbInteractiveObject.interactiveObject.getCachedTakenArea()[0];
	}

	public bool checkIfIsPatrolling(){
		return (this._robotAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.WALKING);
	}
	#region painfinding call
	protected virtual void fillBehaviours(){
		
	}

	public void setInitPatrolPos(Int3 pPos){
		this._pathfindingBehaviour.getHybridGroupBinder().initPos = pPos;
	}
	
	public void setPatrol(List<IRobotControl> pGroup){
		this._pathfindingBehaviour.getHybridGroupBinder().setGroup(pGroup);
	}
	
	public IPathFindingEnemyBehaviours getPathFindingBehaviour(){
		return this._pathfindingBehaviour;
	}
	#endregion
	
	/// <summary>
	/// Patrol means the player is not in view, the robot is not ambush-respawned and the patrol is
	/// not alarmed. An ambush-respawned robot on another level from the player patrols. On the
	/// player's level it refreshes the sighting timer and the player cell, and pursues. On a change
	/// of state the behaviour moves between the normal and priority async queues, and entering
	/// pursuit plays the hostile sound. A leader returning to patrol removes aggro from its patrol.
	/// </summary>
	public bool checkStateChanges(){
		var lIsPatrolling = !this.playerInView && this.isntRespawnedFromAmbush && !this.patrolAlarmed;
		if (!this.isntRespawnedFromAmbush){
			//check if hybrid respawned in the player's level
			if (this._robotControl.groundLevel.getLevel() != this._playerGridControl.playerPosition[2]){
				this.isntRespawnedFromAmbush = false;
				lIsPatrolling = true;
			}
			else{
				this._pathfindingBehaviour.resetLastTimeOfSeeingPlayer();
				rememberTheLastPlayerPosition();
				
			}
		}
		if (lIsPatrolling != _lastPatrollingState){
			
			if (lIsPatrolling){
				this._pathfindingBehaviour.registerInNormalAsyncFunc();
			}
			else{
				this._pathfindingBehaviour.registerInPriorityAsyncFunc();
				this._robotSoundControl.playSoundAlt("RobotOnHostileSpot", -1, false, false, false ,false);
			}
			_lastPatrollingState = lIsPatrolling;
			
			_firstTimeAfterAlarming = true;
			
			if (lIsPatrolling){
				HybrydGroupBinder lHybridGroupBinder = _pathfindingBehaviour.getHybridGroupBinder();
				if (lHybridGroupBinder != null && lHybridGroupBinder.isLeader()){
					lHybridGroupBinder.removeAgroFromMyPatrol();
				}
			}
		}
		
		return lIsPatrolling;
	}
	
	/// <summary>
	/// Seeing the player, or being alarmed on its own, latches patrolAlarmed before the state is
	/// chosen. In pursuit, the first tick after the change alarms the patrol. Every tick that the
	/// player is seen alarms the patrol again and broadcasts the last-seen cell, then the behaviour
	/// steps toward the player.
	/// </summary>
	public virtual void asyncPathFindingUpdateCalledFromAStarEnemyController(){
		if (!this.cheackInitialConditions(false)){
			return;}
		
		
		var lIsSeeingPlayer = this._robotLineOfSightObject.isSeeingPlayer();
		if (lIsSeeingPlayer){
			patrolAlarmed = true;
		}
		if (iAmAlarmed){
			patrolAlarmed = true;
		}
		
		if (_blockMoveForSeconds){
			return;
		}
		
		bool lIsPatrolling = this.checkStateChanges();
		if (lIsPatrolling){
			this._pathfindingBehaviour.updatePositionsPatrol();
			
		}
		else{
			if (_firstTimeAfterAlarming){
				alarmMyPatrol();
				_firstTimeAfterAlarming = false;
			}
			
			// Latched on each pursuit tick; nothing in this class sets it back to false.
			patrolAlarmed = true;
			if (lIsSeeingPlayer){
				this.alarmMyPatrol();
				spreadInfoAboutPlayerPositionToMyPatrol(this._lastSeenPlayerPosition);
			}
			this._backtoWorkPlayed = false;
			this._pathfindingBehaviour.updatePositionsToPlayer();

			this.notifyAllHybridsAroundAboutThePlayer();
		}
	}
	
	public virtual void playerIsShootingMe(){
		// Random.Range with float arguments returns a value from 0.1 to 1.
		_lastPlayerAttack = Time.time + Random.Range(0.1f, 1);
		this._pathfindingBehaviour.playerIsShootingMe();
	}
	
	public void resetRobotControl(){
		_actualStaticPathNode = 0;
	}

	/// <summary>
	/// Advances when the rounded x and z of the position match the current node; for example, (3.4,
	/// 0, 7.6) matches node [3, 8]. If the reservation manager lets the robot fill the target tile,
	/// it runs there. Otherwise it skips that node instead of waiting. With 4 nodes the index goes
	/// from 3 to 0. The path must be non-empty, or the modulo divides by zero.
	/// </summary>
	private void checkAndIncrementPosition(){
		var lPos = this.transform.position;
		if (Mathf.RoundToInt(lPos.x) == _myWayPointPath.patrolPath[_actualStaticPathNode][0]){
			lPos = this.transform.position;
			if (Mathf.RoundToInt(lPos.z) == _myWayPointPath.patrolPath[_actualStaticPathNode][1]){
				_actualStaticPathNode = (_actualStaticPathNode += 1) % (_myWayPointPath.patrolPath.Length);
			}
		}
		
		if (_gridReservationManager.cheackIfIMayFillTileWithMe(_myID, _myWayPointPath.patrolPath[_actualStaticPathNode][0], _myWayPointPath.patrolPath[_actualStaticPathNode][1], 0, this.gameObject)){
			_robotAnimationControl.runToVector3Position(new Float2(_myWayPointPath.patrolPath[_actualStaticPathNode][0], _myWayPointPath.patrolPath[_actualStaticPathNode][1]), false, null);
		}
		else{
			_actualStaticPathNode = (_actualStaticPathNode += 1) % (_myWayPointPath.patrolPath.Length);
		}
	}
	
	public virtual void testMovements(bool ommitUpdatingPosition = false){
		// An attacking robot makes no patrol step.
		if (_robotAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.ATTACKING){
			return;
		}
		checkAndIncrementPosition();
	}
	
	/// <summary>
	/// Robots of type id 2 or 1015 are not registered. The outer list grows with empty groups until
	/// patrolGroupId fits; for example, group 3 with one existing list adds three lists. The static
	/// list must already exist, because its field in PatrolControl has no initializer. Calling this
	/// twice adds the robot twice.
	/// </summary>
	public virtual void initPatrolInfo(){
		
		bool lIsHasToBeCounted = true;
		if (GameElements.getRobotTypeID(_myID) == 2 || GameElements.getRobotTypeID(_myID) == 1015){
			lIsHasToBeCounted = false;
		}
		
		if (lIsHasToBeCounted){
			
			if (this.patrolGroupId > -1){
				
				while (IRobotControl.PatrolControl.allRobotControlsInPatrolGroup.Count <= this.patrolGroupId){
					IRobotControl.PatrolControl.allRobotControlsInPatrolGroup.Add(new List<IRobotControl>());
				}
				IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[this.patrolGroupId].Add(this);
				
			}
		}		
	}
	
	/// <summary>
	/// While reactionTimeOnPlayerSpotted is true, cheackInitialConditions fails and idles the
	/// robot. A second call starts another coroutine, and whichever finishes first clears the flag.
	/// </summary>
	public virtual void onPlayerSpotted(float pDelay = 0){
		reactionTimeOnPlayerSpotted = true;
		StartCoroutine("waitForSecondsBeforeAttack", pDelay);
	}
	
	IEnumerator waitForSecondsBeforeAttack(float delay){
		yield return new WaitForSeconds(delay);
		reactionTimeOnPlayerSpotted = false;
	}
	
	public void assignMbInteractive(){
		this._mbInteractiveObject = this.gameObject.GetComponent<MBInteractiveObject>();
	}
	
	/// <summary>
	/// Copies x and z of the player's first cached cell; when the area is empty, the previous value
	/// is kept.
	/// </summary>
	public void rememberTheLastPlayerPosition(){
		List<Int3> lPlayerArea = Main.GetPlayer().GetComponent<MBInteractiveObject>().interactiveObject.getCachedTakenArea();
		if (lPlayerArea.Count == 0){
			return;
		}
		
		Int3 lPlayerPos = Main.GetPlayer().GetComponent<MBInteractiveObject>().interactiveObject.getCachedTakenArea()[0];
		
		this._lastSeenPlayerPosition[0] =  lPlayerPos.x;
		this._lastSeenPlayerPosition[1] =  lPlayerPos.z;
	}
	
	/// <summary>
	/// Assigns the uniform settings.
	/// </summary>
	public virtual void assignUniformSettings(){
		
	}
	
	public virtual int getDefaultDifferenceInRotation(){
		return 0;
	}
	
	/// <summary>
	/// Removes itself as a listener first, so it runs only once from the event; initRobotStart also
	/// calls it directly with null, and e is never read. A leader sets itself as leader and gets
	/// its group if the id is in range. A non-leader with a group gets that group without a bounds
	/// check, so the group must already be registered by initPatrolInfo.
	/// </summary>
	public void initPatrolWhenAllInterativeObjectsExist(CustomEvent e){
		this._levelGridControl.removeEventListener("interactive_objects_added_to_map_event", this.initPatrolWhenAllInterativeObjectsExist);
		
		HybrydGroupBinder lHybridGroupBinder = this._pathfindingBehaviour.getHybridGroupBinder();
		
		lHybridGroupBinder.initPos = this._mbInteractiveObject.interactiveObject.getTakenArea();
		if (isPatrolLeader){
			lHybridGroupBinder.setLeader();
			if (this.patrolGroupId != -1 && this.patrolGroupId < IRobotControl.PatrolControl.allRobotControlsInPatrolGroup.Count){
				lHybridGroupBinder.setGroup(IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[this.patrolGroupId]);
			}
		}
		else if (!isPatrolLeader && this.patrolGroupId != -1){
			lHybridGroupBinder.setGroup(IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[this.patrolGroupId]);
		}
	}
	
	
	
	/// <summary>
	/// Stopping the pending unblock first means a repeated stop restarts the full stun duration
	/// instead of ending at the earlier deadline.
	/// </summary>
	public virtual void stop(){
		_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
		_blockMoveForSeconds = true;
		
		this.StopCoroutine("unblockMoveAfterSec");
		this.StartCoroutine("unblockMoveAfterSec", DevicesLevelValues.WIND_DRAG_STUN_DURATION);
	}
	
	IEnumerator unblockMoveAfterSec(float pDelay){
		yield return new WaitForSeconds(pDelay);
		this._blockMoveForSeconds = false;
	}
	
	#region patrol functions
	/// <summary>
	/// Bounds-checked removal; List.Remove deletes only the first occurrence of this robot.
	/// </summary>
	public void unregistedFromPatrol(){
		if (this.patrolGroupId < 0 || this.patrolGroupId >= IRobotControl.PatrolControl.allRobotControlsInPatrolGroup.Count || IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[this.patrolGroupId] == null)
			return;
		IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[this.patrolGroupId].Remove(this);
	}
	
	/// <summary>
	/// Steps a relative offset one cell clockwise around the square ring of the given radius, with
	/// y up. With radius 1 the sequence is (-1,1), (0,1), (1,1), (1,0), (1,-1), (0,-1), (-1,-1),
	/// (-1,0) and back to (-1,1). Corners are handled first; the side columns x = ±r then move
	/// along y, and any other offset moves along x by the sign of y.
	/// </summary>
	protected Int2 rotateOneFieldInDirection(Int2 pRelativePos, int pRadius){
		if (pRelativePos.x == -pRadius && pRelativePos.y == pRadius){
			pRelativePos.x++;
			return pRelativePos;
		}
		if (pRelativePos.x == pRadius && pRelativePos.y == pRadius){
			pRelativePos.y--;
			return pRelativePos;
		}
		if (pRelativePos.x == pRadius && pRelativePos.y == -pRadius){
			pRelativePos.x--;
			return pRelativePos;
		}
		if (pRelativePos.x == -pRadius && pRelativePos.y == -pRadius){
			pRelativePos.y++;
			return pRelativePos;
		}
		bool lIsOnXAxis = this.isOnTheXAxis(pRelativePos, pRadius);
		
		if (lIsOnXAxis){
			if (pRelativePos.x >= 0){
				pRelativePos.y--;
			}
			else{
				pRelativePos.y++;
			}
		}
		else{
			if(pRelativePos.y >= 0){
				pRelativePos.x++;
			}
			else{
				pRelativePos.x--;
			}
		}
		
		return pRelativePos;
		
	}
	
	protected bool isOnTheXAxis(Int2 pRelativePos, int pRadius){
		return pRelativePos.x == pRadius || pRelativePos.x == -pRadius;
	}
	
	protected bool isOnTheYAxis(Int2 pRelativePos, int pRadius){
		return pRelativePos.y == pRadius || pRelativePos.y == -pRadius;
	}
	
	/// <summary>
	/// After the delay it drops loot when energyDrop is positive, counts the kill and lowers the
	/// robot objective except for Robot12Control. It then cleans up the animation, unregisters the
	/// interactive object and destroys the GameObject. The loot uses the position and level before
	/// the destruction.
	/// </summary>
	protected virtual IEnumerator waitForSecondsBeforeDestory(float delay) {

		yield return new WaitForSeconds(delay);
		
		float lLootValue = this._pathfindingBehaviour.enemyInternalSettings.energyDrop;
		
		if (lLootValue > 0){
			this._lootControl.generateLootInMyPosition(this.transform.position, this._mbInteractiveObject.getLevel(), lLootValue, false);
		}
		this._pathfindingBehaviour.enemyInternalSettings.incrementStatisticOnDestroy();
		
		
		if (!(this is Robot12Control)){
			Main.getInstance().decreaseObjectives(Main.ObjectiveType.ROBOT);
		}
		
		this._robotAnimationControl.clean();
		this._mbInteractiveObject.interactiveObject.unRegister();
		GameObject.Destroy(this.gameObject);
	}
	
	public virtual bool hasIndependentPathFinding(){
		// Leaders and ungrouped robots plan their own paths; other patrol members do not.
		return isPatrolLeader || this.patrolGroupId == -1;
	}
	
	public bool isInPatrol(){
		return !(this.patrolGroupId == -1);
	}
	
	/// <summary>
	/// Pre-running cheacks before update of enemy order.
	/// </summary>
	/// <returns><c>true</c>, if it is ok to run, <c>false</c> otherwise.</returns>
	protected virtual bool cheackInitialConditions(bool ommitStopHybrid = false){
		
		if ( this._pathfindingBehaviour == null || this._robotAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.DIED){
			return false;
		}
		if ( this._blockMoveForSeconds == true || GameGlobalVariables.GAME_OVER ||
			GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")
			|| (this._robotControl.stunTime > 0 && this._robotControl.blockStunForSec <= 0) || this._robotControl.killed || this.reactionTimeOnPlayerSpotted){
			if (!ommitStopHybrid && this._robotAnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.BEING_LIFTED){
				_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
			}
			return false;
		}
		
		return true;
	}
	#endregion
	
	#region IPathFindingEnemyBehaviours
	protected virtual void updatePositionsToPlayer(){
		
	}
	
	protected virtual void updatePositionsPatrol(){
		
	}
	#endregion
	
	/// <summary>
	/// Needs a child named "LoSObject"; Transform.Find returns null without it, and the .gameObject
	/// access then throws. _lastSeenPlayerPosition starts at the player's current cell, so a
	/// pursuit before any sighting heads there.
	/// </summary>
	protected void initBase(){
		this._robotAnimationControl = this.gameObject.GetComponent<IRobotAnimationControl>();
		this._mbInteractiveObject = this.gameObject.GetComponent<MBInteractiveObject>();
		this._asyncEnemyCallsController = AsyncEnemyCallsController.getInstance();
		this._robotSoundControl  = this.gameObject.GetComponent<RobotSoundControl>();
		
		this._gameStatsManager = GameStatsManager.getInstance();
		
		this._lootControl = LootControl.getInstance();
		this._robotLineOfSightObject = ((GameObject)this.transform.Find("LoSObject").gameObject).GetComponent<RobotLineOfSightObject>();
		
		this._robotSoundControl = this.GetComponent<RobotSoundControl>();
		this._robotControl = this.GetComponent<RobotControl>();
		
		this._gridReservationManager = GridReservationManager.getInstance();
		
		this._myPosition = new int[2];
		
		this._myPosition[0] = MathTools.getRoundedInt(this.transform.position.x);
		this._myPosition[1] = MathTools.getRoundedInt(this.transform.position.z);
		
		this.player = Main.GetPlayer().transform;
		this._playerGridControl = GridControl.getInstance();
		this._levelGridControl = LevelGridControl.getInstance();
		
		this._countNextAIUpdate = Time.time + GamePlay.Enemy.ACTIVATE_AI_AFTER_SEC;
		
		_myStartPosition = new int[2];
		_myStartPosition[0] = MathTools.getRoundedInt(this.transform.position.x);
		_myStartPosition[1] = MathTools.getRoundedInt(this.transform.position.z);
		
		this._lastSeenPlayerPosition = new int[2];
		
		this._lastSeenPlayerPosition[0] = this._playerGridControl.playerPosition[0];
		this._lastSeenPlayerPosition[1] = this._playerGridControl.playerPosition[1];
		
		this._currentOmmitNodeTileClass = new CurrentOmmitNodeTileClass();
	}
	
	/// <summary>
	/// fillBehaviours runs first because the next steps call
	/// _pathfindingBehaviour.getHybridGroupBinder(); the collider is rebuilt last.
	/// </summary>
	public void initRobotStart(){
		this.fillBehaviours();
		
		
		this.initPatrolWhenAllInterativeObjectsExist(null);
		
		if (patrolGroupId > -1){			
			this._pathfindingBehaviour.getHybridGroupBinder().setMovementsInGroup();
		}
		
		this.SetColliderSettings();
	}
	
	public virtual void setTheSettingsInRobotControl(){
		
	}
	
	/// <summary>
	/// One waypoint makes the path the robot's current cell, so the robot patrols in place. Any
	/// other count allocates empty slots that setDynamicPathNode must fill before
	/// checkAndIncrementPosition reads them. Uses _myPosition, so initBase must have run.
	/// </summary>
	public void initDynamicPath(int numberOfWayPoints){
		this._numberOfWayPoints = numberOfWayPoints;
		this._myWayPointPath = new GamePlay.Enemy.RobotPath();
		
		if (_numberOfWayPoints == 1){
			_myWayPointPath.patrolPath = new int[1][];
			setDynamicPathNode(0, _myPosition[0], _myPosition[1]);
		}
		else{
			_myWayPointPath.patrolPath = new int[numberOfWayPoints][];
		}
	}
	
	public void setDynamicPathNode(int index, int i, int j){
		_myWayPointPath.patrolPath[index] = new int[2];
		_myWayPointPath.patrolPath[index][0] = i;
		_myWayPointPath.patrolPath[index][1] = j;
	}
	
	/// <summary>
	/// Stores the array reference, so the giver and the receiver share the same nodes, and the
	/// waypoint count follows the new length.
	/// </summary>
	public void giveMeDynamicPath(GamePlay.Enemy.RobotPath pNewPath){
		if (_myWayPointPath == null){
			_myWayPointPath = new GamePlay.Enemy.RobotPath();
		}
		
		if (_myWayPointPath.patrolPath == null){
			_myWayPointPath.patrolPath = new int[0][];
		}
		_myWayPointPath.patrolPath = pNewPath.patrolPath;
		this._numberOfWayPoints = pNewPath.patrolPath.Length;
	}
	
	public void addElectricityDependsOnRobotType(){
		// The flag limits the score award to once per robot.
		if (!scoreAdded){
			scoreAdded = true;
			 this._robotControl.cheackAndAddMuliplyedScore(0);
		}
	}
	
	protected void updateMyGridPosition(){
		_myPosition[0] = MathTools.getRoundedInt(this.transform.position.x);
		_myPosition[1] = MathTools.getRoundedInt(this.transform.position.z);
	}

	/// <summary>
	/// Returns null when the robot has no group. Otherwise it returns the cell of the last other
	/// member flagged as leader, or [0, 0] when none is found; the group index is not
	/// range-checked.
	/// </summary>
	public int[] getMyLeaderPosition(){
		if (this.patrolGroupId == -1){
			return null;
		}
		int[] lPosition = new int[2]; 
		foreach (IRobotControl lRobotControl in IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[this.patrolGroupId]){
			if (lRobotControl == this || lRobotControl == null){
				continue;
			}
			if (lRobotControl.isPatrolLeader){
				lPosition[0]= MathTools.getRoundedInt(lRobotControl.transform.position.x);
				lPosition[1] = MathTools.getRoundedInt(lRobotControl.transform.position.z);
			}
		}
		return lPosition;
	}
	
	/// <summary>
	/// Only a leader acts. It promotes the first non-null other member to leader with its default
	/// direction, hands over this robot's path, and then stops. This robot keeps its own
	/// isPatrolLeader flag. A negative id passes the count check and returns at the second guard.
	/// </summary>
	public void handleGivePath(){
		if (IRobotControl.PatrolControl.allRobotControlsInPatrolGroup == null || IRobotControl.PatrolControl.allRobotControlsInPatrolGroup.Count <= this.patrolGroupId){
			return;
		}
		if (this.patrolGroupId < 0){
			return;
		}

		
		if (isPatrolLeader){
			foreach (IRobotControl lRobot in IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[this.patrolGroupId]){
					if (lRobot == this || lRobot == null){
					continue;
				}
				lRobot._pathfindingBehaviour.getHybridGroupBinder().setLeader();
				lRobot.isPatrolLeader = true;
				lRobot._pathfindingBehaviour.getHybridGroupBinder().setInitPatrolDir(lRobot._pathfindingBehaviour.getHybridGroupBinder().getDefaultDir());
				lRobot.giveMeDynamicPath(this._myWayPointPath);
				break;
				
			
			}
		}
	}

	/// <summary>
	/// Writes the cell into every member of the group, this robot included.
	/// </summary>
	public virtual void spreadInfoAboutPlayerPositionToMyPatrol(int[] pPos){
		if (this.patrolGroupId != -1){
			
			
			foreach (IRobotControl lRobot in IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[this.patrolGroupId]){
				lRobot._lastSeenPlayerPosition[0] = pPos[0];
				lRobot._lastSeenPlayerPosition[1] = pPos[1];
			}
		}
	}
	
	/// <summary>
	/// Each other non-null member is latched as alarmed, its sighting timer is reset, and it gets
	/// the player's current cell from GridControl rather than this robot's remembered cell.
	/// </summary>
	public virtual void alarmMyPatrol(){
		if (this.patrolGroupId != -1){
			foreach (IRobotControl lRobot in IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[this.patrolGroupId]){
				if (lRobot == this || lRobot == null){
					continue;
				}
				
				lRobot.patrolAlarmed = true;

				lRobot.getPathFindingBehaviour().resetLastTimeOfSeeingPlayer();
				
				lRobot._lastSeenPlayerPosition[0] = this._playerGridControl.playerPosition[0];
				lRobot._lastSeenPlayerPosition[1] = this._playerGridControl.playerPosition[1];
				lRobot._pathfindingBehaviour.resetLastTimeOfSeeingPlayer();
			}
		}
	}

	public virtual void notifyAllHybridsAroundAboutThePlayer(){}
	#region Sounds functions



	/// <summary>
	/// Plays the robot's overpower sound and a second sound through the player grid control, both
	/// under the override key "oOverpower".
	/// </summary>
	public virtual void runShieldOverpowerSound(){
		this._robotSoundControl.playRobotCommonSound(SoundParams.createSoundParamsForOverride("rShieldOP", "oOverpower", 1));
		this._playerGridControl.playSoundIncludingDelay(SoundParams.createSoundParamsForOverride("pOverPower", "oOverpower", 0), GameGlobalVariables.Sounds.Random.CHANCE);
	}

	/// <summary>
	/// Same pattern as the overpower sound, under the override key "oShieldDown".
	/// </summary>
	public virtual void runShieldDownSound(){
		this._robotSoundControl.playRobotCommonSound(SoundParams.createSoundParamsForOverride("RobotCommonShieldDownSound", "oShieldDown", 1));
		this._playerGridControl.playSoundIncludingDelay(SoundParams.createSoundParamsForOverride("pReadyToDrain", "oShieldDown", 0), GameGlobalVariables.Sounds.Random.CHANCE);

	}
	
	public virtual void runWaterAirSoundOnStomp(){
		this._robotSoundControl.playRobotCommonSound(SoundParams.getDefaultWithSoundType("rWaterAirCombo"));
	}

	#endregion
}
