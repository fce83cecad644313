/*
 * Runs an ambushing ranged robot that stays hidden until its ambush is released. It then appears
 * on a tile with a clear view of the player, shoots for a set time, runs away tile by tile, and
 * hides again while its shield recharges. asyncPathFindingUpdateCalledFromAStarEnemyController is
 * the entry point: it sends the ESCAPING state to updatePositionsEscaping and every other state to
 * updatePositionsToPlayer, which handles HIDE and ATTACKING. The countdowns _idleTime,
 * _delayBeforeFirstShoot and _showTime, together with _escapingCounter, carry the cycle from one
 * call to the next. Tuning values come from per-robot tables in GamePlay.Enemy indexed by
 * getMyIDInArray(_myID).
 */
using UnityEngine;


/// <summary>
/// Robot07Control class controling the behaviour of the robot number 7 in the game
/// </summary>

public class Robot07Control : IRobotControl
{

	/// <summary>
	/// Woken by showCharacter, which also loads its shooting countdown; stopMe switches its fire
	/// off only when the game is over.
	/// </summary>
	private Robot07BulletMaker _robot07BulletMaker;
	/// <summary>
	/// Gates all movement and attack logic; this class only ever sets it to true, through
	/// releaseAmbush or ambushShouldBeReleased.
	/// </summary>
	private bool _ambushIsReleased;
	/// <summary>
	/// Remaining shooting time in ATTACKING. It is loaded from myShootingTime once per cycle and
	/// forced to zero when the player is out of sight or range, which starts the escape.
	/// </summary>
	private float _showTime;
	/// <summary>
	/// Hide countdown that testHide sets to myCountHideTime; while it is positive the robot only
	/// recharges its shield. It starts at zero, so the first released update looks for an ambush
	/// spot at once.
	/// </summary>
	private float _idleTime;
	/// <summary>
	/// Pause after appearing, during which the robot only turns to face the player.
	/// </summary>
	private float _delayBeforeFirstShoot;
	/// <summary>
	/// Grid cell seen on the previous escape update; each change of cell counts as one escape step.
	/// </summary>
	private Int3 _myLastPos;
	/// <summary>
	/// Escape steps taken since the escape began; testHide hides the robot once this reaches
	/// myEscapingDistance.
	/// </summary>
	private int _escapingCounter;
	private int _level;
	/// <summary>
	/// Lets the escape begin this many seconds before the next shot would be due. Example: with an
	/// attack interval of 2 and the last shot at t = 10, escaping is allowed once Time.time passes
	/// 11.8.
	/// </summary>
	private readonly static float _ESCAPE_DURATION_HELPER = 0.2f;

	/// <summary>
	/// Spawned half a unit below the robot both when it shows up and when it hides; hideCharacter
	/// adds _showFxPuff on top of it.
	/// </summary>
	private GameObject _showFx;

    private GameObject _showFxPuff;

	/// <summary>
	/// Makes sure _showTime is loaded only on the first switch to shooting in an attack cycle; it
	/// is cleared when the escape starts.
	/// </summary>
	private bool _shootingCycleStarted;

    /// <summary>
    /// Animation state that stop() saves before forcing IDLE.
    /// </summary>
    public IRobotAnimationControl.RobotState cachedStateOnBeingLift;

    private void Awake()
    {
		_showFx = PrefabRetriever.GetPrefab("-Effects/disabledAmbusher/AmbusherFx") as GameObject;

		_showFxPuff = PrefabRetriever.GetPrefab("-Effects/smokePuff") as GameObject;


		// Starting hidden means the first released update goes through the ambush-spot search.
		_currentState = Robot07State.HIDE;

		initBase();

		_robotSoundControl = gameObject.GetComponent<RobotSoundControl>(); 
		_robot07BulletMaker = gameObject.GetComponent<Robot07BulletMaker>();
		_robotSoundControl = GetComponent<RobotSoundControl>();
        _robotAnimationControl = GetComponent<Robot07AnimationControl>();

        _robotIndexAccordingToClassName = 7;
	}

	/// <summary>
	/// Has the same effect as ambushShouldBeReleased.
	/// </summary>
	public void releaseAmbush()
	{
        _ambushIsReleased = true;
	}

	/// <summary>
	/// Registers the robot as a range-only enemy with PathFindingShotersAndMelee. The two statistic
	/// callbacks are passed in so that code can report detections and overcharges back to this
	/// class.
	/// </summary>
	protected override void fillBehaviours()
	{
		IPathFindingEnemyBehaviours.TypeOfEnemy type = IPathFindingEnemyBehaviours.TypeOfEnemy.ONLY_RANGE_WEAPON;
		EnemyInternalSettings settings = new EnemyInternalSettings();
		settings.startShootingDistance = GamePlay.Enemy.ROBOT07_START_SHOOTING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)];
		settings.delayBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT07[GamePlay.Enemy.getMyIDInArray(_myID)];
		settings.reactionDelay = GamePlay.Enemy.REACTION_DELAY_ROBOT07[GamePlay.Enemy.getMyIDInArray(_myID)];
		settings.energyDrop = GamePlay.Enemy.ROBOT07_ENERGY_DROP[GamePlay.Enemy.getMyIDInArray(_myID)];
		settings.incrementStatisticOnDestroy = incremenetStatisticOnDestroy;
		settings.increaseDetectedPlayerCounter = increaseDetectedPlayerCounter;
		settings.chaseDuration = GamePlay.Enemy.ROBOT_07_CHASE_DURATION[GamePlay.Enemy.getMyIDInArray(_myID)];
        _pathfindingBehaviour = new PathFindingShotersAndMelee(gameObject, type,settings);
	}
    private void increaseDetectedPlayerCounter()
    {
        // Both statistic callbacks write to slot 6 of enemiesStatistic.
        JSCallControl.statistics.enemiesStatistic[6].detected_player++;
    }
    private void incremenetStatisticOnDestroy()
    {
        JSCallControl.statistics.enemiesStatistic[6].overcharged++;
    }

    private void Start()
	{
        // Keeps the robot at y = -10 while hidden; updatePositionsToPlayer and showCharacter set
        // its height when it appears.
        transform.position = new Vector3(transform.position.x, -10f, transform.position.z);
		// Defers initRobotStart by one frame; _level is read now and then checked on every
		// pathfinding update.
		FTimer.createNextFrameTimer(initRobotStart);
		_level = _mbInteractiveObject.getLevel();
	}

    public override void assignUniformSettings()
	{
		uniformRobotSpeedUpFactor = GamePlay.Enemy.ROBOT_07_SPEED_UP_FACTOR;
	}

	public override  void setTheSettingsInRobotControl(){

		// The health bar is initialised only after maxHealth is assigned, so it uses this robot's
		// value.
		_robotControl.maxHealth = GamePlay.Enemy.ROBOT07_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.scoreForThisElement = GamePlay.Score.SCORE_ON_ROBOT07_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.inithealthBar();
		
		// The starting shield and initialShieldValue get the same value; updatePositionsToPlayer
		// regenerates the shield up to maxShieldValue while the robot hides.
		_robotControl.shield = _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_07_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
        _robotControl.myShootingTime =GamePlay.Enemy.ROBOT_07_SHOOTING_TIME[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.myEscapingDistance = GamePlay.Enemy.ROBOT_07_ESCAPING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.myCountHideTime = GamePlay.Enemy.ROBOT_07_HIDE_TIME[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.maxShieldValue = GamePlay.Enemy.ROBOT_07_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
	}

    public override void playerIsShootingMe()
	{
		//empty
	}

    /// <summary>
    /// Does nothing until the initial conditions hold, the ambush is released and the player stands
    /// on the robot's ground level.
    /// </summary>
    public override void asyncPathFindingUpdateCalledFromAStarEnemyController()
    {
        if (!cheackInitialConditions(false))
        return;
        if (!_ambushIsReleased)
        return;
        if (_playerGridControl.getCurrentGroundLevel().getLevel() != _level)
        return;
        if (_currentState == Robot07State.ESCAPING)
        {
            updatePositionsEscaping();
            return;
        }
        updatePositionsToPlayer();
    }
    /// <summary>
    /// Collects the tiles within ROBOT_07_AMBUSH_DISTANCE of the player's grid cell. It keeps those
    /// from which getObjectOnPath toward the player first hits something under the player's root.
    /// It then returns the kept tile farthest from the player that is still closer than
    /// ROBOT07_START_SHOOTING_DISTANCE[0]. Example: clear tiles at 4, 7 and 12 units with a limit
    /// of 10 give the 7-unit tile. With no match, a default Float2 is returned.
    /// </summary>
    private Float2 findBestPositionToShot()
    {
        int[][] possiblePositions = GFTools.findAllTilesAroundThisTile(GridControl.getInstance().playerPosition[0], GridControl.getInstance().playerPosition[1]
                                                                       , _mbInteractiveObject.getLevel(), new int[1],
                                                                        GamePlay.Enemy.ROBOT_07_AMBUSH_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)],false);
        System.Collections.Generic.List<int[]> possiblePositionsArray = new System.Collections.Generic.List<int[]>();
        GameObject obj = null;
        for(int i= 0;i<possiblePositions.Length;i++)
        {
          obj = ScreenWorldTools.getObjectOnPath(new Vector3(possiblePositions[i][0],player.position.y,possiblePositions[i][1])
                                                                                       , player.transform.position, 777f,
                                                                                        18);
            if (obj != null && obj.transform.root == player.root)
            {
                possiblePositionsArray.Add(possiblePositions[i]);
            }
        }
        // -1 marks that no tile has been chosen yet.
        int[] bestPos = new int[2] { -1, -1 };
        float distance = 0f;
        for (int i = 0; i < possiblePositionsArray.Count; i++)
        {
            float distanceOB = Vector3.Distance(player.transform.position, new Vector3(possiblePositionsArray[i][0], player.position.y, possiblePositionsArray[i][1]));
            // Both comparisons are strict: on equal distances the earlier tile in the list is
            // kept, and a tile exactly at the limit is rejected.
            if (distanceOB > distance && distanceOB < GamePlay.Enemy.ROBOT07_START_SHOOTING_DISTANCE[0])
            {
                distance = distanceOB;
                bestPos = possiblePositionsArray[i];
            }
        }
        if (bestPos[0] != -1)
        return new Float2(bestPos[0], bestPos[1]);
        return new Float2();
    }

	protected override void updatePositionsToPlayer()
	{
        // While hiding, the shield regains ROBOT_07_SHIELD_REGENERATION_SPEED per second, capped
        // at maxShieldValue. Example: shield 3, max 10, rate 2 and deltaTime 0.5 give 4.
        _idleTime -= Time.deltaTime;
        if (_idleTime > 0f)
        {
            if (_robotControl.maxShieldValue > _robotControl.shield)
            {
                _robotControl.shield += GamePlay.Enemy.ROBOT_07_SHIELD_REGENERATION_SPEED[GamePlay.Enemy.getMyIDInArray(_myID)] * Time.deltaTime;
                if (_robotControl.shield > _robotControl.maxShieldValue)
                _robotControl.shield = _robotControl.maxShieldValue;
            }
            return;
        }
        // From HIDE the robot teleports to the chosen tile at the player's height, appears, faces
        // the player and starts the show-up delay. If no tile qualifies, it stays hidden and tries
        // again on the next update.
        if (_currentState == Robot07State.HIDE)
        {
           Float2 bestPos = findBestPositionToShot();
            if (bestPos.x < 0)
            return;
            transform.position = new Vector3(bestPos.x,  player.position.y,bestPos.y);
           _currentState = Robot07State.ATTACKING;
            showCharacter();
            transform.LookAt(player.position);
            _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            _delayBeforeFirstShoot = GamePlay.Enemy.ROBOT_07_SHOW_UP_TIME[0];
            _robotSoundControl.playSoundAlt("RobotOnHostileSpot"); 

            return;
        }
        else
        {
            //count the time before it starts to shoot
            _delayBeforeFirstShoot -= Time.deltaTime;
            if (_delayBeforeFirstShoot < 0)
            {
                // Shooting starts only when the animation state has value 0; _showTime is loaded
                // only the first time in the cycle.
                if(_robotAnimationControl.robotCurrentState == 0 )
                {
                    _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.ATTACKING;
                    if(!_shootingCycleStarted)
                    _showTime = _robotControl.myShootingTime;
                    _shootingCycleStarted = true;
                }
            }
            else
            {
                Vector3 pos = player.position;
                transform.LookAt(pos);
                return;
            }
         // Line of sight and range are checked again on every update; losing either zeroes
         // _showTime, so the robot leaves as soon as shot timing allows.
         GameObject obj = ScreenWorldTools.getObjectOnPath(transform.position, player.transform.position, 777f,
                                                                                        18);
            float distance = Vector3.Distance(transform.position,player.position);

            if (obj == null || obj.transform.root != player.root || distance > GamePlay.Enemy.ROBOT07_START_SHOOTING_DISTANCE[0])
            _showTime = 0f;

            // Once shooting time is over, the escape waits until no shot is in progress and the
            // attack interval minus _ESCAPE_DURATION_HELPER has passed since the last shot.
            _showTime -= Time.deltaTime;
            if (_showTime < 0f)
            {
              Robot07AnimationControl anim =  (Robot07AnimationControl)_robotAnimationControl;
                if (anim.hasJustGivenShot)
                return;
                if (Time.time <= anim.timeStampOnLastShooting + GamePlay.Enemy.ROBOT07_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)] - _ESCAPE_DURATION_HELPER)
                return;

                //go to a new position and hide
                _shootingCycleStarted = false;
                _escapingCounter = 0;
                ((Robot07AnimationControl)_robotAnimationControl).blockShooting = true;
                _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
                _currentState = Robot07State.ESCAPING;
            }
        }
        		
	}

     public enum Robot07State
    {
        HIDE = 0,
        ATTACKING = 1,
        ESCAPING = 2,
        RUNNING_TO_ALTERNATIVE_POSITION = 3
    }

    private Robot07State _currentState;
	public void ambushShouldBeReleased()
	{
		_ambushIsReleased = true;
	}

	public bool hasAmbushBeenReleased()
	{
		return _ambushIsReleased;
	}

    /// <summary>
    /// Makes the robot appear at its current tile. updateMyGridPosition runs before _myPosition is
    /// used to put the robot into the ground level's object grid and level grid. The bullet maker
    /// is then woken with a full shooting countdown, and shooting is unblocked again.
    /// </summary>
    private void showCharacter()
    {

     _mbInteractiveObject.interactiveObject.unRegister( );
     updateMyGridPosition();
      _robotSoundControl.playSoundAlt("showUp");
      Vector3 pos = transform.position;
      pos.y -= 0.5f;
     // Height follows the level at five units per level plus 0.5; level 2 gives 10.5.
     _robotControl.transform.position = new Vector3(_robotControl.transform.position.x, _level * 5f + 0.5f, _robotControl.transform.position.z);
      GameObjectFactory.InstantiateWithDebug(_showFx, pos, _showFx.transform.rotation);
        gameObject.SetActive(true);
        GroundLevel gr = _levelGridControl.getGroundLevel(_level);
        gr.fillInteractiveObject(_myPosition[0], _myPosition[1], this.gameObject);
        gr.fillLevelGrid(_myPosition[0], _myPosition[1], _mbInteractiveObject.interactiveObject.getId());
		_robotControl.sliceAmount = 1f;
		_robotControl.maySetSliceAmount = false;
        _robot07BulletMaker._countTimeOfShooting = _robotControl.myShootingTime;
		_robotControl.invisible = false;
		_robot07BulletMaker._wakedUp = true;
		
        _robotControl.sliceShowUp();
       ((Robot07AnimationControl)_robotAnimationControl).blockShooting=false;
    }
	
	private void sliceUpOnTimer(CustomEvent e)
	{	
		_robotControl.sliceShowUp();
	}
	
	/// <summary>
	/// Timer-complete handler that makes the robot visible and resets the slice amount to 0.
	/// </summary>
	private void sliceUpOnTimerComplete(CustomEvent e)
	{	
		_robotControl.invisible = false;
		_robotControl.sliceAmount = 0f;
	}
	
	/// <summary>
	/// Reverse of showCharacter: spawns the hide effects, deactivates the GameObject, marks the
	/// robot invisible, hides its text, stops path movement and unregisters it from the grid.
	/// </summary>
	private void hideCharacter()
	{
        _robotSoundControl.playSoundAlt("hide", 0, false, false, false, true);
        Vector3 pos = transform.position;
        pos.y -= 0.5f;
		GameObjectFactory.InstantiateWithDebug(_showFx, pos, _showFx.transform.rotation);
        GameObjectFactory.InstantiateWithDebug(_showFxPuff, pos, _showFx.transform.rotation);
        gameObject.SetActive(false);
        _robotControl.invisible = true;
        _robotControl.switchVisibilityOfTextRemotely(false);
        _robotAnimationControl.getPathFinder().StopMovement();
        _mbInteractiveObject.interactiveObject.unRegister();
	}
	
	private void sliceHideOnTimer(CustomEvent e)
	{	
		_robotControl.sliceHide();
	}
	
	private void sliceHideTimerComplete(CustomEvent e)
	{
		_robotControl.invisible = true;
	}
	
	/// <summary>
	/// Puts the animation into IDLE; fire is switched off only when the game is over.
	/// </summary>
	public void stopMe()
	{
        _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
		if (GameGlobalVariables.GAME_OVER)
			_robot07BulletMaker.switchFire(false);
	}

  /// <summary>
  /// Saves the current animation state, switches to idle, blocks movement and restarts the 1.5
  /// second unblock coroutine. Stopping the coroutine by name first keeps repeated calls from
  /// running several unblock timers.
  /// </summary>
  public  override void stop()
    {
        cachedStateOnBeingLift = _robotAnimationControl.robotCurrentState;
        _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
        if (GameGlobalVariables.GAME_OVER)
        _robot07BulletMaker.switchFire(false);

        _blockMoveForSeconds = true;
        StopCoroutine("unblockMoveAfterSec");
        StartCoroutine("unblockMoveAfterSec", 1.5f);
    }

    /// <summary>
    /// Ends the escape when enough cells have been crossed or the animation state has value 0.
    /// Example: with myEscapingDistance 3, the robot hides on the update after its third change of
    /// cell. It then waits myCountHideTime before updatePositionsToPlayer searches for a new ambush
    /// spot.
    /// </summary>
    public bool testHide()
    {
        if (_escapingCounter >= _robotControl.myEscapingDistance  || _robotAnimationControl.robotCurrentState == 0)
        {
            hideCharacter();
            countHideTime = _robotControl.myCountHideTime;
            _idleTime = _robotControl.myCountHideTime;
            _currentState = Robot07State.HIDE;
            
            stopMe();
            return true;
        } 
        return false;
    }

    private void updatePositionsEscaping()
    {
        if (testHide())
            return;
		// Takes the first cell of the cached taken area as the robot's current cell, or the
		// rounded world position when that area is empty.
		System.Collections.Generic.List<Int3> curentArea =  _mbInteractiveObject.interactiveObject.getCachedTakenArea ();
		Int3 takenPosInGrid;
		if(curentArea.Count == 0)
		takenPosInGrid = new Int3(Mathf.RoundToInt(transform.position.x),Mathf.RoundToInt(transform.position.z),_mbInteractiveObject.interactiveObject.getLevel());
		else
		takenPosInGrid = curentArea[0];
        if (takenPosInGrid != _myLastPos)
            _escapingCounter++;

         _myLastPos = takenPosInGrid;
            
            _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.CHASING;
            updateMyGridPosition();

            // Among the tiles within one step of the robot's cell, heads for the one farthest from
            // the player. The state becomes WALKING if the run could start and IDLE otherwise.
            int[][] tiles = GFTools.findAllTilesAroundThisTile(_myPosition[0], _myPosition[1], _mbInteractiveObject.getLevel(), new int[1], 1,true);
            int[] bestPos = new int[2];
            float distance = 0f;
            for (int i = 0; i < tiles.Length; i++)
            {
                float tileDistance = Vector3.Distance(new Vector3(tiles[i][0], 0f, tiles[i][1]), player.position);
                if (tileDistance > distance)
                {
                    bestPos[0] = tiles[i][0];
                    bestPos[1] = tiles[i][1];
                    distance = tileDistance;
                }
            }
            if (_robotAnimationControl.runToVector3Position(new Float2(bestPos[0], bestPos[1])))
                _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
            else
                _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
    }

    /// <summary>
    /// Tries the eight neighbours of (x, y), starting with x-1 and testing y-1, y and y+1 for each
    /// x. Returns the first tile the reservation manager lets this robot fill, or {-1, -1} if there
    /// is none.
    /// </summary>
    private int[] findEmptyTileAroundThisTile(int x, int y)
    {
        for (int i = -1; i <= 1; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                if (i == 0 && j == 0)
                continue;
                if (_gridReservationManager.cheackIfIMayFillTileWithMe(_myID, x + i, y + j
                                               , _mbInteractiveObject.getLevel()
                                               , gameObject))
                {
                    print("found tile: " + (x + i) + " " + (y + j));
                    return new int[2] { x + i, y + j };
                }
            }
        }

        return new int[2] { -1, -1 };
    }


  /// <summary>
  /// Adds the robot-type electricity, plays the looping hit pose and starts
  /// waitForSecondsBeforeDestory with 0.75 seconds.
  /// </summary>
  public  void onKilled(bool fromExplosive)
    {
        addElectricityDependsOnRobotType();
		_robotAnimationControl.playAnimation("Ambusher_snowed_border_hit2 stand", 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 1f, WrapMode.Loop);
        StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
    }
}
