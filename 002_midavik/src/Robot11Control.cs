/*
 * Runs an enemy that keeps a quota of small swarm bots, spawns them one at a time and runs from
 * the player when close. Awake and Start gather components and compute three slot positions from
 * the default rotation. setTheSettingsInRobotControl sizes the bot array, and fillBehaviours makes
 * this robot leader of _myGroup, which initPatrolInfo creates holding only itself. Each
 * pathfinding tick updates swarmersAlarmed, patrols or escapes, then checkAndSpawnSwarmBots sets
 * the spawn animation flag. instatiateSwarmBots fills one free slot, joins the new bot to the
 * shared _myGroup list and flies it to its tile.
 */
using UnityEngine; 
using System.Collections.Generic;

public class Robot11Control : IRobotControl {
	public GameObject swarmBotPrefab; 
	/// <summary>
	/// One slot per allowed swarm bot, sized in setTheSettingsInRobotControl; a null entry is a
	/// free slot.
	/// </summary>
	private GameObject[] _mySwarmBots;
	/// <summary>
	/// Shared by this robot and every spawned bot: each new bot is appended and handed this same
	/// list through setGroup and setPatrol.
	/// </summary>
	private List<IRobotControl> _myGroup;
	private Transform _player;
	
	public int numberOfSwarmbots;
	[HideInInspector]
	public bool swarmersAlarmed;
	/// <summary>
	/// Slot positions keyed 0, 1 and 2, filled once in Start; slot i of _mySwarmBots uses key i.
	/// </summary>
	private Dictionary<int, Int3> _swarmBootsInitPos;
	private Transform _spawnBotSpawnTransform;
	
	[HideInInspector]
	public int countMyEscapingDistance;	
	
	private void Awake(){
		swarmBotPrefab = ExternalAssetRepository.getPrefab(10001);
		_swarmBootsInitPos = new Dictionary<int, Int3>();
		_player = Main.GetPlayer ().transform;
		initBase ();
		
		//sounds
		_robotSoundControl = base.gameObject.GetComponent<RobotSoundControl>();
		
		//animation control
		_robotSoundControl = base.GetComponent<RobotSoundControl>();
		_robotAnimationControl = base.GetComponent<Robot11AnimationControl>();
		
		_robotIndexAccordingToClassName = 11;	
		_spawnBotSpawnTransform = transform.Find("_swarmbotSpawnPosition"); //get the anchor for the spawn bot spawn later on
	}	

	// Use this for initialization
	void Start () {
		// initRobotStart waits a frame, while the slot positions are computed now from the default
		// rotation and first taken tile.
		FTimer.createNextFrameTimer(initRobotStart);
		initSwarmBotsInitPos();
	}	
	
	protected override void fillBehaviours (){
		IPathFindingEnemyBehaviours.TypeOfEnemy typeOfPFEnemy = IPathFindingEnemyBehaviours.TypeOfEnemy.ONLY_MELEE;
		EnemyInternalSettings eEnemySettings = new EnemyInternalSettings();
		
		// Per-id values come from GamePlay.Enemy arrays at the index getMyIDInArray gives for
		// _myID, as in the other settings methods.
		eEnemySettings.reactionDelay = GamePlay.Enemy.REACTION_DELAY_ROBOT11[GamePlay.Enemy.getMyIDInArray(_myID)];	
		eEnemySettings.energyDrop = (float)(GamePlay.Enemy.ROBOT11_ENERGY_DROP);
		eEnemySettings.incrementStatisticOnDestroy = incremenetStatisticOnDestroy;
		
		eEnemySettings.increaseDetectedPlayerCounter = increaseDetectedPlayerCounter;
		
		eEnemySettings.chaseDuration = GamePlay.Enemy.ROBOT_11_CHASE_DURATION[ GamePlay.Enemy.getMyIDInArray(_myID)];
		
		_pathfindingBehaviour = new PathFindingShotersAndMelee(base.gameObject, typeOfPFEnemy, eEnemySettings);	
		// This robot never attacks; it leads _myGroup, and the binder keeps the leader moving even
		// when the group loses its offsets.
		_pathfindingBehaviour.setNoAttackType();
		_pathfindingBehaviour.getHybridGroupBinder().dontStopLeaderEvenIfHisGroupDontKeepProperOffsets = true;
		_pathfindingBehaviour.getHybridGroupBinder().setGroup(_myGroup);
		_pathfindingBehaviour.getHybridGroupBinder().setLeader();	
		_pathfindingBehaviour.getHybridGroupBinder().setMovementsInGroup();	
	}
	
	   /// <summary>
	   /// Makes every other member forget when it last saw the player and react as if shot at; null
	   /// entries and this robot are skipped.
	   /// </summary>
	   public void resetAgroAndMoveToPlayer(){
    	if (_myGroup == null)
    		return;
    	for (int j = 0; j < _myGroup.Count; j++){
			if (_myGroup[j] == null || _myGroup[j] == this)
				continue;
			_myGroup[j].getPathFindingBehaviour().resetLastTimeOfSeeingPlayer();
			_myGroup[j].playerIsShootingMe();
		}
    }
	
	
	private void increaseDetectedPlayerCounter(){
		JSCallControl.statistics.enemiesStatistic[8].detected_player ++;		
    }
    
    private void incremenetStatisticOnDestroy(){
    	JSCallControl.statistics.enemiesStatistic[8].overcharged ++;		
    }
	
	
	
	/// <summary>
	/// With patrolGroupId at -1, as initPatrolInfo sets it, only the alarm flag changes here.
	/// </summary>
	public override void spreadInfoAboutPlayerPositionToMyPatrol(int[] pPos){
		swarmersAlarmed = true;
		if (patrolGroupId != -1){
			foreach (IRobotControl rr in IRobotControl.PatrolControl.allRobotControlsInPatrolGroup[patrolGroupId]){
				rr._lastSeenPlayerPosition[0] = pPos[0];
				rr._lastSeenPlayerPosition[1] = pPos[1];
								
			}
		}
	}
	
	public override void assignUniformSettings (){
		uniformRobotSpeedUpFactor = GamePlay.Enemy.ROBOT_11_SPEED_UP_FACTOR;	
	}
	
	public override void setTheSettingsInRobotControl(){
		
		_robotControl.maxHealth = GamePlay.Enemy.ROBOT11_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];
		
		_robotControl.scoreForThisElement = GamePlay.Score.SCORE_ON_ROBOT11_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_myID)];
		
		_robotControl.inithealthBar();
		
		_robotControl.shield = _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_11_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.maxShieldValue = GamePlay.Enemy.ROBOT_11_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.myEscapingDistance = GamePlay.Enemy.ROBOT_11_ESCAPING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)]; 
		// checkAndSpawnSwarmBots and instatiateSwarmBots index this array, so this must run before
		// them.
		_mySwarmBots = new GameObject[GamePlay.Enemy.ROBOT_11_SWARM_BOTS_NUMBER[GamePlay.Enemy.getMyIDInArray(_myID)]];
	}
	
	
	public override bool hasIndependentPathFinding(){
		return true;
	}
	
	
	
	public override void initPatrolInfo (){
		patrolGroupId = -1;
		_myGroup = new List<IRobotControl>();
		_myGroup.Add(this);	
	}	
	
	/// <summary>
	/// Maps the facing angle to one of four directions and checks for a free tile one step that
	/// way. Traced: 0° gives 315, /90=3, 4-3=1, (1+2)%4=3; 90° gives 2, 180° gives 1, 270° gives 0,
	/// with the switches at 45°, 135°, 225° and 315°.
	/// </summary>
	private bool checkIfCanDropSwarmBotHere(){
		//find the position and rotation: 
		int direction = (int)FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(transform, true);
		direction = (direction + 315)%360;
		direction /= 90;
		direction = 4 - direction;
		direction = (direction + 2)%4;
		int rDir = direction;
		
		//find places for rupsik:
		Int3 myPos = _mbInteractiveObject.interactiveObject.getCachedTakenArea()[0];
		int[] posForNewShotBot = GFTools.findEmptyTileInDirection(rDir%4, myPos.x, myPos.z, _mbInteractiveObject.interactiveObject.getLevel(), 1);
		if (posForNewShotBot != null){
			return true;
		}	
		return false;	
	}
	
	/// <summary>
	/// Runs once from Start; a second call would add duplicate keys.
	/// </summary>
	private void initSwarmBotsInitPos(){
		int currentRot = _mbInteractiveObject.interactiveObject.getDefaultRotation(); //90 stopni in lewo //180 do tylu //270 na prawo //0 na wprost robota
		for (int i = 0; i < 3; i++){
			Int3 toAdd = getProperPosAccordingToAngle(i, currentRot);
			_swarmBootsInitPos.Add(i, toAdd);
		}
	}
	
	/// <summary>
	/// Slot pNr gets offset (0,-1), with x-1 for slot 0 and x+1 for slot 2 (slot 0 is (-1,-1)),
	/// rotated by pDir. z is swapped into y first, so the result carries grid z in its y field.
	/// </summary>
	private Int3 getProperPosAccordingToAngle(int pNr, int pDir){
		Int3 myPos = _mbInteractiveObject.interactiveObject.getCachedTakenArea()[0];
		int swap = myPos.z; myPos.z = myPos.y; myPos.y = swap; //this patrols are always heading towards vector (0, 0, -1)
		Int3 add = new Int3(0, -1, 0);
		if (pNr == 0)
			add.x -= 1;
		else if (pNr == 2)
			add.x += 1;
		
		Int3[] added = BasicIntersection.rotateGrid(new Int3[]{add}, pDir); //this patrols are always heading towards vector (0, 0, -1)
		myPos.x += added[0].x; myPos.y += added[0].y; 		
		return myPos; //w tym momencie pozycja z jest y wiec tak musi być zwrocone
	}
	
	/// <summary>
	/// Spawns at most one bot per call: the loop stops at the first empty slot whether or not a
	/// tile is found, then the spawning flag is refreshed.
	/// </summary>
	public void instatiateSwarmBots(){	
		if (!checkIfCanDropSwarmBotHere()){
			return;
		}
			
		//find the position and rotation: 
		int direction = (int)FMathExtension.determineLookAtAngleTo360AccordingToXWorldAxis(transform, true);
		direction = (direction + 315)%360;
		direction /= 90;
		direction = 4 - direction;
		direction = (direction + 2)%4;
		int rDir = direction;
		
		//find places for rupsik:
		Int3 myPos = _mbInteractiveObject.interactiveObject.getCachedTakenArea()[0];
		
		//find free spot for 1 rup bot
		for (int i = 0; i < _mySwarmBots.Length; i++){
			if (_mySwarmBots[i] != null)
				continue; //already spawned here bot
			//ok : 		
			int[] posForNewShotBot = GFTools.findEmptyTileInDirection(rDir%4, myPos.x, myPos.z, _mbInteractiveObject.interactiveObject.getLevel(), 1);
			if (posForNewShotBot != null){
				Vector3 spawnPosition = new Vector3(posForNewShotBot[0], transform.position.y, posForNewShotBot[1]);
				//instantiate Shot bot	
				GameObject newBot = (GameObject)GameObjectFactory.InstantiateWithDebug(swarmBotPrefab, _spawnBotSpawnTransform.position, swarmBotPrefab.transform.rotation);
				_mySwarmBots[i] = newBot;
				
				int shotBotSize = 1;
				int legSize = 1;
				MBInteractiveObject mbInterativeObject = newBot.AddComponent < MBInteractiveObject > ();
				InteractiveEnemy interactiveObject = new InteractiveEnemy(10001, shotBotSize, legSize, newBot, false, false);
				mbInterativeObject.interactiveObject = interactiveObject;
				interactiveObject.setGroundLevel(LevelGridControl.getInstance().getGroundLevel(_mbInteractiveObject.getLevel()));
				
				// The target tile is reserved now, so it is held during the flight.
				_gridReservationManager.fillTileWithMe(10001, posForNewShotBot[0], posForNewShotBot[1], _mbInteractiveObject.interactiveObject.getLevel(), newBot, false);
				addPropertagsAndScriptsToSwarmBot(newBot);
				
				// Setup order: interactive link, empty patrol info, start, slot position, then
				// joining the shared group.
				IRobotControl newControl = newBot.GetComponent<IRobotControl>();
				newControl.assignMbInteractive();
				newControl.patrolGroupId = -1;
				newControl.initPatrolInfo();
				newControl.initRobotStart();
				newControl.setInitPatrolPos(_swarmBootsInitPos[i]);
				_myGroup.Add(newControl);
				((Robot12Control)newControl).setGroup(_myGroup);
				newControl.setPatrol(_myGroup);
				
				Robot12AnimationControl shotAnimationControl = newBot.GetComponent<Robot12AnimationControl>();
				// Flight control point: halfway between anchor and tile, one unit above the
				// anchor.
				Vector3 halfToThere = (spawnPosition - newControl.transform.position)/2f;
				halfToThere += newControl.transform.position;
				halfToThere.y = _spawnBotSpawnTransform.position.y + 1; //off the tile 
				shotAnimationControl.initBezierFlight(new FBezierCurve(newControl.transform.position, halfToThere, spawnPosition));
			}
			break;
		}
		checkAndSpawnSwarmBots();
	}
	
	/// <summary>
	/// Finishes a new bot: hit effect child, line-of-sight and sound started with id 10001, Enemy
	/// tag, a configured RobotControl, and a back reference that Robot12AnimationControl reads for
	/// swarmersAlarmed.
	/// </summary>
	private void addPropertagsAndScriptsToSwarmBot(GameObject swarmBot){
		
		//add hit fx
		GameObject HitFxPrefab = (GameObject)Resources.Load("HitFX/HitFx");
		GameObject HitFxObj = (GameObject)GameObjectFactory.InstantiateWithDebug(HitFxPrefab, swarmBot.transform.position, swarmBot.transform.rotation);
		HitFxObj.transform.parent = swarmBot.transform;
		
		RobotLineOfSightObject rLoSO = swarmBot.transform.Find("LoSObject").gameObject.GetComponent<RobotLineOfSightObject>();
		rLoSO.myID = 10001;
		rLoSO.CustomStart();
		
		swarmBot.tag = "Enemy";
		
		
		
		RobotControl robotCont = swarmBot.GetComponent<RobotControl>(); 
		if (robotCont == null){
			robotCont = swarmBot.AddComponent<RobotControl>();	
		}
		robotCont.handleCloseBriefingPreview(null);
		IRobotControl robotControl = swarmBot.GetComponent<IRobotControl>();

		robotControl.setTheSettingsInRobotControl();
		
		Robot12Control swarmBotControl = swarmBot.GetComponent<Robot12Control>();
		swarmBotControl.mySwarmer = this.gameObject;
		swarmBotControl.mySwarmerRobot11Control = this;

		
		//add only if has wind source 
		if (LevelGridControl.cheackIfMayReciveWindReact(10001)){
			Transform soundsTr = swarmBot.transform.Find("Sounds");
			if (soundsTr == null){
				GameObject gObj = GameObjectFactory.InstantiateWithDebug(LevelGridControl.soundsPrefab, swarmBot.transform.position, swarmBot.transform.rotation) as GameObject;
				gObj.name = "Sounds"; gObj.transform.parent = swarmBot.transform;		
			}
		}

		RobotSoundControl rSC = swarmBot.GetComponent<RobotSoundControl>();
		rSC.myID = 10001;
		rSC.customStart();	

	}
	
	/// <summary>
	/// Seeing the player raises swarmersAlarmed; it drops when myPatrolIsSeeingPlayer is false,
	/// possibly in the same tick. Calm robots patrol; alarmed ones alert the group while seeing the
	/// player and escape when near.
	/// </summary>
	public override void asyncPathFindingUpdateCalledFromAStarEnemyController(){
		if (!cheackInitialConditions(false))
			return;
	
		if (!swarmersAlarmed && _robotLineOfSightObject.isSeeingPlayer()){
			swarmersAlarmed = true;
		}
		if (swarmersAlarmed && !myPatrolIsSeeingPlayer()){
				swarmersAlarmed = false;
		}
		if (!swarmersAlarmed){
			_pathfindingBehaviour.updatePositionsPatrol();
		}else {
			patrolAlarmed = true;
			if (_robotLineOfSightObject.isSeeingPlayer()){
				alarmMyPatrol();
			}
			 updatePositionsEscaping();
		}
		
		checkAndSpawnSwarmBots();
	}
	
	
	/// <summary>
	/// True while the group has under three members (this robot counts); otherwise true once any
	/// other member has left PATROLLING.
	/// </summary>
	public bool myPatrolIsSeeingPlayer(){
		if (_myGroup.Count < 3)
			return true;
		foreach (IRobotControl cont in _myGroup){
			if (cont == this)
				continue;
			if (cont.gameObject == null)
				continue;
				 
				if (cont.getPathFindingBehaviour().currentState != IPathFindingEnemyBehaviours.HybridState.PATROLLING){
					return true;
				}
		}
		return false;
	}
	
	/// <summary>
	/// Recounts live bots; isSpawning is true, with the robot stopped, only when under quota and a
	/// free tile lies ahead.
	/// </summary>
	public void checkAndSpawnSwarmBots(){
		int numOfAlive = 0;
		for (int i = 0; i < _mySwarmBots.Length; i++){
			// Destroyed bots compare equal to null in Unity, so they free their slot.
			if (_mySwarmBots[i] != null)
				numOfAlive ++;
		}
		numberOfSwarmbots = numOfAlive;
		if (numberOfSwarmbots < GamePlay.Enemy.ROBOT_11_SWARM_BOTS_NUMBER[GamePlay.Enemy.getMyIDInArray(_myID)]){
			if (!checkIfCanDropSwarmBotHere()){
				((Robot11AnimationControl)_robotAnimationControl).isSpawning = false;
				return;
			}
			
			((Robot11AnimationControl)_robotAnimationControl).isSpawning = true;
			stop();
		}else{
			((Robot11AnimationControl)_robotAnimationControl).isSpawning = false;
		}
	}
	
	/// <summary>
	/// Within 4 units of the player, runs to the neighbouring tile whose grid x,z, taken as world
	/// x,z, lies furthest away; if none is found the target stays (0,0). State becomes CHASING if
	/// the run is accepted, else IDLE.
	/// </summary>
	void updatePositionsEscaping(){	
    	if (Vector3.Distance(transform.position, _player.position) > 4f)
    		return; 
    	
    	Int3 myPos = _mbInteractiveObject.interactiveObject.getCachedTakenArea()[0];
    	int[][] surroundingTiles = GFTools.findAllTilesAroundThisTile(myPos.x, myPos.z, _mbInteractiveObject.getLevel(), new int[1], 1, false);
    	int[] furthestFromPlayer = new int[2];
    	float furthestDistance = 0f;
    	for (int i = 0; i < surroundingTiles.Length; i++){ 
    		//find furhtest	
    		float distToPlayer = Vector3.Distance(new Vector3(surroundingTiles[i][0], 0f, surroundingTiles[i][1]), _player.position);
    		if (distToPlayer > furthestDistance){
    			furthestFromPlayer[0] = surroundingTiles[i][0];
    			furthestFromPlayer[1] = surroundingTiles[i][1];
    			furthestDistance = distToPlayer;
    		}
    	}
    	
    	if (_robotAnimationControl.runToVector3Position(new Float2(furthestFromPlayer[0], furthestFromPlayer[1]))){
    		_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.CHASING;
    	}else{
    		_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;	
    	}
    }
    
    /// <summary>
    /// Scans the eight neighbours, x-1 to x+1 then y-1 to y+1, returning the first this robot may
    /// fill, or {-1,-1}.
    /// </summary>
    private int[] findEmptyTileAroundThisTile(int x, int y){
    	for (int i = -1; i <= 1; i++){
    		for (int j = -1; j <= 1; j++){
    			if (i == 0 && j == 0)
    				continue;
    			if (_gridReservationManager.cheackIfIMayFillTileWithMe(_myID, x + i, y + j, _mbInteractiveObject.getLevel(), this.gameObject, false)){
    				print("found tile: " + (x+i) + " " + (y+j));
    				return new int[2] {x + i, y + j};
    			}
    		}
    	}
    	return new int[2] {-1, -1};	
    }
	
	
    
    public void onKilled(bool fromExplosive){
    	addElectricityDependsOnRobotType();
		_robotAnimationControl.playAnimation("spawner_get_hit", 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
		StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
	}
	
	/// <summary>
	/// Gives every other non-null member the alarm, a reset sighting time and the player's grid
	/// position.
	/// </summary>
	public override void alarmMyPatrol(){
		swarmersAlarmed = true;
		foreach (IRobotControl cont in _myGroup){		 
				if (cont == this || cont == null)
					continue;
				cont.patrolAlarmed = true;
				cont.getPathFindingBehaviour().resetLastTimeOfSeeingPlayer();
				cont._lastSeenPlayerPosition[0] = _playerGridControl.playerPosition[0];
				cont._lastSeenPlayerPosition[1] = _playerGridControl.playerPosition[1];
		}
		
	}
}
