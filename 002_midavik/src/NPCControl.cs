/*
 * Runs a captive NPC that is freed and then walks to an evacuation point on a tile grid.
 * startRunning fills the NPC's health through decreaseHealth, starts a per-frame timer that runs
 * fUpdate, and starts the same process on other NPCs in range on the same level. When health
 * reaches maxHealth, initRescued counts the rescue, drops loot and score, picks the closest
 * evacuation point and marks nearby unrescued NPCs healed. From then on fUpdate searches a path
 * with A* at a fixed interval, and testMovement reserves each next tile with the
 * GridReservationManager before moving, then releases the tile reserved before it. Opening a menu
 * stops movement and moves the reservation to the tile the NPC stands on.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(NpcAnimationControl))]
public class NPCControl : GameElement, INPCControl 
{
	public bool healingCircleActiveOnme;
	private LootControl _lootControl;
	public bool isHEALED_PERMANENTLY;
	[HideInInspector] public Transform _player;
	/// <summary>
	/// Tile coordinates as {x, z}, rounded from the transform; updateMyGridPosition refreshes them.
	/// </summary>
	private int[] _myPosition;
	private int[] _myStartPosition;
	/// <summary>
	/// Path nodes as {x, z} pairs; Start fills three placeholders, and each A* search in
	/// updatePositionsToEvacuationPoint replaces the whole array.
	/// </summary>
	private int[][] _actualNodes;	
	/// <summary>
	/// Index of the path node to move to next; -1 means no move is pending, and every check that
	/// reads _actualNodes tests for it first.
	/// </summary>
	private int _actualNodeID;
	private float _healingRange = 2.0f;
	private float _countNextAIUpdate;
	private bool _isOnTileCenter=true;
	private bool _waitForViewStatusChange;
    private float _distanceToWaterMine;
	private NpcAnimationControl _npcAnimationControl;	
	private FTimer _updateTimer;
	private GameObject _notFreedMarker;
	private bool __rescuedInitiated;	
	private bool _isInternalExecution;
	private GameObject _freedParticlesPrefab;
	private float _countTimeToMakeSoundAgain;
	private GridReservationManager _gridReservationManager;
	private EvacuationsPointControl _evacuationsPointControl;
	private int[] _evacuationPoint;
	private Transform _lastEnemyThathasSpottedTransform;
	private bool _lootDroped;
	/// <summary>
	/// Ring of 10 tile slots that hold the tiles this NPC has reserved; only the slot at
	/// _actualReservedTileID and the one before it are ever released again.
	/// </summary>
	private int[][] _reservedTilesArray;
	/// <summary>
	/// Current slot in _reservedTilesArray; it starts at 0, which is where Start stores the first
	/// reserved tile.
	/// </summary>
	private int _actualReservedTileID;
	
	private ContextPausingManager _contextPausingManager;
	
	
	/// <summary>
	/// The setter stores the value in the backing field and also writes killed.
	/// </summary>
	private bool _rescuedInitiated
	{
		// I prefer catch an exception than work dead gameObject.
		get{return __rescuedInitiated;}
		set{__rescuedInitiated=value; killed=true;}
	}
	public bool isRescued;
	public NPCMachineControl assignedMachine;
	
	private PrefabEnum _prefabEnumForVoiceSounds;
	
	public ISoundControl soundControl { get { return _soundControl; } }
	private ISoundControl _soundControl;
	// Use this for initialization
	private void Awake () 
	{
		// Base setup must run before the mouse handlers below are assigned to the inherited
		// delegates.
		initBase(true,true,true);
		initBaseActions();
		_isNpc = true;
		// GFTools.prepareAudioSource in Start uses this AudioSource, so one is added when the
		// prefab has none.
		if(audio == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
        _contextPausingManager = ContextPausingManager.getInstance();
        _soundControl = new BaseSoundControl(gameObject, SoundNames.NPC_DICT, "Sounds/NPCs/", true);
	}

    protected virtual void SetColliderSettings()
    {
        if (gameObject.collider is CapsuleCollider)
        {
            CapsuleCollider col = gameObject.collider as CapsuleCollider;
            col.radius = GamePlay.Enemy.NPC_CAPSULE_COLLIDER_RADIUS_AND_HEIGHT[GamePlay.Enemy.CAPSULE_COLLIDER_RADIUS_IDX];
            col.height = GamePlay.Enemy.NPC_CAPSULE_COLLIDER_RADIUS_AND_HEIGHT[GamePlay.Enemy.CAPSULE_COLLIDER_HEIGHT_IDX];
            col.center = new Vector3(col.center.x, 0, col.center.z);
        }
    }
	
	private void Start()
	{
        iAmNPC = true;
		_main = Main.getInstance();
		// Share _soundsNPC to all NPC! ↓
		GameObject instContainer = Resources.Load("Sounds/SoundsNPC") as GameObject;
		GameObject instGO = GameObjectFactory.InstantiateWithDebug(instContainer, transform.position , instContainer.transform.rotation) as GameObject;
		
		instGO.transform.parent = transform;
		
		
		// Initialize the marker
		GameObject notFreedMarkerContainer = Resources.Load<GameObject>("NPCsPrefabs/NotFreedNPCGlow");
		_notFreedMarker = Instantiate(notFreedMarkerContainer) as GameObject;
		_notFreedMarker.transform.SetParentWithoutLoosingLocalTransforms(transform);

        _lootControl = LootControl.getInstance();
        _myMaterials = GetAllMaterials.getAllMaterials(transform,new string[4]{Shader.Find("Particles/Alpha Blended").name,Shader.Find("FXMaker/Mask Additive Tint").name,Shader.Find("Particles/Additive").name,Shader.Find("Transparent/Cutout/Soft Edge Unlit").name});
		_gridReservationManager = GridReservationManager.getInstance();
		_evacuationsPointControl = EvacuationsPointControl.getInstance();
		_countTimeToMakeSoundAgain = GamePlay.NPC.WAIT_BEFORE_NEXT_SOUND; 
        _npcAnimationControl = GetComponent<NpcAnimationControl>();
		if (_npcAnimationControl == null) 
		{
			Debug.LogError("Missing NpcAnimationControl component in " + gameObject.GetNameInHierarchy());
		}
		// Node 0 starts as {0,0}; real paths come only from the A* search.
		_actualNodes = new int[3][];												// creating 3 placeholders for target nodes
		for(int i=0;i<3;i++)
		{
			_actualNodes[i] = new int[2];											// everey placeholder has 2 int so together they are x and z coords
		}
		_myPosition = new int[2];
		_myPosition[0] =   MathTools.getRoundedInt(transform.position.x);			// my actual position in array
		_myPosition[1] =   MathTools.getRoundedInt(transform.position.z);
		_actualNodes[0][0] = 0;													//   Starting the pathfinding
		_actualNodes[0][1] = 0;													//	 assuming that is at startpoint
		
		_player = Main.GetPlayer().transform;										// I need star this on Start not awake hmmm
	    _gridControl = GridControl.getInstance();
		_countNextAIUpdate = Time.time+GamePlay.NPC.ACTIVATE_AI_AFTER_SEC;		// delays a bit the start of the monster movement
		_actualNodeID = -1;																// actual node in wich I am going
		_myStartPosition = new int[2];
		_myStartPosition[0] =   MathTools.getRoundedInt(transform.position.x);			// my actual position in array
		_myStartPosition[1] =   MathTools.getRoundedInt(transform.position.z);			// saving this

		GFTools.prepareAudioSource(audio);
		// Ten reservation slots; testMovement wraps its index from 9 back to 0.
		_reservedTilesArray = new int[10][];
		for(int  i =0; i< _reservedTilesArray.Length; i++)
		{
			_reservedTilesArray[i] = new int[2];
		}
		// Reserves the start tile in the grid and records it in slot 0, so the first later release
		// has a tile to clear.
		_gridReservationManager.fillTileWithMe(myID, _myPosition[0], _myPosition[1], _mbInteractiveObject.getLevel(), gameObject, false);
		_reservedTilesArray[_actualReservedTileID][0] = _myPosition[0];
		_reservedTilesArray[_actualReservedTileID][1] = _myPosition[1];
		
		if(GameGlobalVariables.EasterEggs.ENEMY_PAPER == true)
		{
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 0.01f);
		}
		SetColliderSettings();

	    // NPC ids listed in IDS_FEMALE_NPC use the female voice prefab; every other id uses the
	    // male one.
	    _prefabEnumForVoiceSounds = Array.IndexOf(PropertiesController.IDS_FEMALE_NPC, _myID) >= 0 ? PrefabEnum.DYNAMIC_SOUND_NPC_FEMALE : PrefabEnum.DYNAMIC_SOUND_NPC_MALE;
	}
	
	/// <summary>
	/// Marks as permanently healed each other NPC that is not yet rescued, is on the same level and
	/// lies strictly closer than HEALING_CIRCLE_END_RADIUS; null entries and objects without
	/// NPCControl are skipped.
	/// </summary>
	private void checkAndFreeNpcsAround()
	{
		Vector3 pos = transform.position;
		int level = _mbInteractiveObject.getLevel();
		GameObject[] allNpcs = _main.npcsOnLevel;
		for(int i = 0; i < allNpcs.Length; i++)
		{
			if(allNpcs[i] == null)
			{
				continue;
			}
			if(allNpcs[i] == gameObject)
			{
				continue;
			}
			Vector3 posNp = allNpcs[i].transform.position;
			float distance =  Vector3.Distance(pos, posNp);
			if(distance >= DevicesLevelValues.HEALING_CIRCLE_END_RADIUS)
			{
				continue;
			}
			NPCControl npccontrol = allNpcs[i].GetComponent<NPCControl>();
			if(npccontrol == null)
			{
				continue;
			}
			if(npccontrol.isRescued)
			{
				continue;
			}
			if(npccontrol.getLevel() != level)
			{
				continue;
			}
			npccontrol.isHEALED_PERMANENTLY = true;
		}
	}
	
	/// <summary>
	/// Returns level 0 when no interactive object is attached, so the neighbour check in
	/// checkAndFreeNpcsAround can still compare levels.
	/// </summary>
	private int getLevel()
	{
		if(_mbInteractiveObject == null)
		{
			return 0;
		}
		return _mbInteractiveObject.getLevel();
	}
	
	public void setTheHealthAndScore()
	{
		maxHealth = GamePlay.NPC.NPC_HEALTH[GamePlay.NPC.getMyIDInNPCArray(myID)];
		scoreForThisElement = GamePlay.Score.SCORE_ON_NPC_HEALED_ADDVALUE[GamePlay.NPC.getMyIDInNPCArray(myID)];
		energyForThisElementOnDrop = GamePlay.Score.ENERGY_ON_NPC_HEALED_PERCENTAGE[GamePlay.NPC.getMyIDInNPCArray(myID)];			
	}
	
	/// <summary>
	/// True once rescue has started, or as soon as the NPC's tile differs from its start tile, for
	/// example after moveNPCToStartPoint failed to reserve the start tile.
	/// </summary>
	public bool isEscaping()
	{
		return _rescuedInitiated || !GFTools.compareTiles(_myPosition, _myStartPosition);
        
	}

	/// <summary>
	/// Called every frame by the timer that startRunning creates; it either freezes the NPC for an
	/// open menu or moves it along its path.
	/// </summary>
	private void fUpdate()
	{
		OnMouseUpOutsideOffScreen();
		// While any menu is open, the move tween is stopped, the NPC is treated as standing on a
		// tile centre, and its reservation follows its rounded position.
		if(GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu") == true && _reservedTilesArray != null)
		{
			_actualNodeID = -1;
			iTween.StopByName("moveNpc"+ _npcAnimationControl.myStartPositionString);
			_isOnTileCenter = true;
			updateMyGridPosition();
			_npcAnimationControl.isRuning = false;
			// The current tile is reserved only when it differs from the last reserved slot; the
			// old tile is released only after the new reservation succeeds, so the NPC never holds
			// no tile.
			if(_reservedTilesArray[_actualReservedTileID][0] != _myPosition[0] ||
				_reservedTilesArray[_actualReservedTileID][1] != _myPosition[1])
			{
				if(_gridReservationManager.fillTileWithMe(myID, 
				_myPosition[0], _myPosition[1], 
				_mbInteractiveObject.getLevel(), gameObject, false) == true)
				{
					// Id 0 clears the previous reservation, the same way testMovement and
					// moveNPCToStartPoint use it.
					_gridReservationManager.fillTileWithMe(0, 
							_reservedTilesArray[_actualReservedTileID][0],
								_reservedTilesArray[_actualReservedTileID][1], 
								_mbInteractiveObject.getLevel(), gameObject, false);
					_reservedTilesArray[_actualReservedTileID][0] = _myPosition[0];
					_reservedTilesArray[_actualReservedTileID][1] = _myPosition[1];
				}
			}
		}
		else
		{
			updateCircleEffect(_healingRange);
			
			_countTimeToMakeSoundAgain -= Time.deltaTime;
			if(_isOnTileCenter  == true)
			{
				updatePositionsToEvacuationPoint();
			}
			
			// While the hurra animation reports a non-negative length, path handling is skipped
			// for this frame.
			if(_npcAnimationControl.getTheHurraAnimationLenght() >= 0)
			{
				return;
			}
			
			try
			{
				
				// move on
				if(_actualNodeID > -1 && _actualNodes != null && _actualNodes.Length > _actualNodeID && _actualNodes[_actualNodeID] != null)
				{
				}
				else
				{
					_actualNodeID = -1;
				}
				
			}catch{}
			
		}
	}
	
	private void updateCircleEffect(float pRadius)
	{
	}
	
	
	/// <summary>
	/// Works once per NPC: a running timer or a rescue already under way returns at once.
	/// </summary>
	public void startRunning()
	{
		if(_updateTimer != null)
		{
			return;
		}

		if(_rescuedInitiated == false)
		{
			updateMyGridPosition();
			
			iWasHitByWater = true;
			
			showHealthBarPermanently(true);
			
			DecreaseHealthObject decreaseHealthObject = new DecreaseHealthObject();
			decreaseHealthObject.normalPower = 300.0f;
			
			// decreaseHealth acts only when this flag is set right before the call, and it clears
			// the flag again.
			_isInternalExecution = true;
			decreaseHealth(decreaseHealthObject);
			
			// The timer and the spread to other NPCs start only after health was added, so a
			// rescue this call completes is already set before fUpdate runs.
			_updateTimer = FTimer.createUpdateTimer(fUpdate);
			// The returned value replaces _healingRange; for example, if the farthest NPC reached
			// is 1.5 units away, the range becomes 30000, and if none is in range it becomes 0.
			_healingRange = collectNpcsInRange(_healingRange);
		}
	}
	
	/// <summary>
	/// Same as startRunning but it does not spread further, so one player action reaches only the
	/// NPCs in range of the first NPC.
	/// </summary>
	private void startRunningInitiatedByAnotherNpc()
	{
		if(_updateTimer != null)
		{
			return;
		}

		if(_rescuedInitiated == false)
		{
			updateMyGridPosition();
			
			iWasHitByWater = true;
			
			showHealthBarPermanently(true);
			
			DecreaseHealthObject decreaseHealthObject = new DecreaseHealthObject();
			decreaseHealthObject.normalPower = 300.0f;
			
			_isInternalExecution = true;
			decreaseHealth(decreaseHealthObject);


			_updateTimer = FTimer.createUpdateTimer(fUpdate);
		}
	}
	
	/// <summary>
	/// Starts every other NPC on the same level within pMaxRange and returns the largest distance
	/// among them, multiplied by 20000.
	/// </summary>
	private float collectNpcsInRange(float pMaxRange)
	{	
		GameObject[] allNpcs = _main.npcsOnLevel;
		Vector3 mp = transform.position;
		float distance = 0;
		float maxDist = 0;
		int level = _mbInteractiveObject.getLevel();
		for(int i = 0; i < allNpcs.Length; i++)
		{
			if(allNpcs[i] == null)
			{
				continue;
			}
			if(allNpcs[i] == gameObject)
			{
				continue;
			}
			if(allNpcs[i].GetComponent<MBInteractiveObject>().getLevel() != level)
			{
				continue;
			}
			distance = Vector3.Distance(allNpcs[i].transform.position,mp);
			if(distance > pMaxRange)
			{
				continue;
			}
			if(maxDist < distance)
			{
				maxDist = distance;
			}
			allNpcs[i].GetComponent<NPCControl>().startRunningInitiatedByAnotherNpc();
		}
		return maxDist * 20000.0f;
	}
	
	/// <summary>
	/// Takes one step along the path: it reserves the next node's tile, starts the run animation
	/// toward it, then releases the tile reserved one slot earlier.
	/// </summary>
	private void testMovement()
	{
		if(_npcAnimationControl.getTheHurraAnimationLenght() >= 0)
		{
			return;
		}
		// A step starts only from a tile centre with a valid node index; confirmThatIsOnTileCenter
		// sets the centre flag.
		if(_actualNodeID > -1 && _actualNodes[_actualNodeID] != null && _isOnTileCenter == true)
		{
			// When the next tile is already taken, the path is dropped, and an NPC not yet rescued
			// is put back on its start tile.
			if(!_gridReservationManager.fillTileWithMe(myID, _actualNodes[_actualNodeID][0], _actualNodes[_actualNodeID][1], _mbInteractiveObject.getLevel(), gameObject, false))
			{
				_actualNodeID = -1;
				_npcAnimationControl.isRuning = false;
				if(_rescuedInitiated == false)
				{
					moveNPCToStartPoint();
				}
			}
			else
			{
				// Ring index wraps from 9 to 0, so the ten most recent targets stay recorded.
				_actualReservedTileID++;
				if(_actualReservedTileID > _reservedTilesArray.Length - 1)
				{
					_actualReservedTileID = 0;
				}
				_reservedTilesArray[_actualReservedTileID][0] = _actualNodes[_actualNodeID][0];
				_reservedTilesArray[_actualReservedTileID][1] = _actualNodes[_actualNodeID][1];
				
				
				_npcAnimationControl.isRuning = true;
				_npcAnimationControl.runToVector3Position(_actualNodes[_actualNodeID],false);
				
				// The slot before the current one holds the tile just left; at slot 0 that is slot
				// 9.
				int preReservedTileID = _actualReservedTileID==0?_reservedTilesArray.Length-1:_actualReservedTileID - 1;		// it nullifies the reservition one tile before
				if(_gridReservationManager.fillTileWithMe(0, _reservedTilesArray[preReservedTileID][0],  _reservedTilesArray[preReservedTileID][1],_mbInteractiveObject.getLevel(), gameObject, false) == false)
				{
					print(gameObject.name +" "+ _reservedTilesArray[preReservedTileID][0] + " " + _reservedTilesArray[preReservedTileID][1]);
				}
				// The next call targets the following node; a node index past the end of the path
				// is caught by the bounds check in confirmThatIsOnTileCenter.
				_actualNodeID++;
			}
		}
		else
		{
			// A node index of -1 or a null node at a tile centre ends the run.
			if(_isOnTileCenter == true)
			{
				_actualNodeID = -1;
				_npcAnimationControl.isRuning = false;
			}
		}
	}

	/// <summary>
	/// Adds normalPower to _health, capped at maxHealth, and starts the rescue when the cap is
	/// reached.
	/// </summary>
	public void decreaseHealth(DecreaseHealthObject decreaseHealthObject)
	{
		// Calls without the internal flag set return without any change.
		if(_isInternalExecution == false)
		{
			_isInternalExecution = false;
			return;
		}

		_isInternalExecution = false;
        if (decreaseHealthObject.normalPower == 0)
		{

			return;
		}

		if(_rescuedInitiated == true)
		{
			return;
		}
		if(_health + decreaseHealthObject.normalPower  > maxHealth)
		{
			// Trims the added power to what fits: with maxHealth 500, _health 300 and power 300,
			// power becomes 300 − (600 − 500) = 200 and health ends at 500.
			decreaseHealthObject.normalPower  -=  _health + decreaseHealthObject.normalPower  - maxHealth;
		}
		_health += decreaseHealthObject.normalPower;

		if(_health >= maxHealth)
		{
			_health = maxHealth;
		}
		int healthInt = (int)_health;
		if(healthInt <= 0)
		{
			_health = 0;
		}

		_npcAnimationControl.isCharging = true;
        // A DRAIN skill type is passed to the health bar as an instant change.
        bool instaKill = decreaseHealthObject.skillType == DecreaseHealthType.DRAIN;
        if (_textControl != null)
        {
            _textControl.changeHpProgress(healthInt, (int)maxHealth, instaKill);
        }
		if(_health >= maxHealth)
		{
			_npcAnimationControl.isCharging = false;
			_health = maxHealth;
			
			if(_textControl != null)
			    _textControl.changeHpProgress((int)_health, (int)maxHealth, instaKill);
			
			_npcAnimationControl.playHurraAnimation();
			// Freezing mode is closed only when the player's bullet maker targets this NPC.
			if(_playerBulletMaker.compareTarget(_myTransform))
			{
				_gridControl.closeFreezingMode(false);
			}
			initRescued();
            
		}
	}
	
	
	
	private void updateMyGridPosition()
	{
		_myPosition[0] =   MathTools.getRoundedInt(transform.position.x);		// now I can trust in this position
		_myPosition[1] =   MathTools.getRoundedInt(transform.position.z);
	}
	
	/// <summary>
	/// Runs the rescue: statistics, objectives and the rescued-friends list change only the first
	/// time; then come the voice sound, the evacuation target, one loot drop, and freeing of nearby
	/// NPCs.
	/// </summary>
	private void initRescued()
	{
		if(isRescued == false)
		{
			JSCallControl.statistics.levelRelatedStatistics.rescued++;

			// A friend's id is added only once, so repeated rescues create no duplicates.
			if (_friend != null && _main.rescuedNpcs.Contains(_friend.id) == false)
			{
				_main.rescuedNpcs.Add(_friend.id);
			}
			
			_main.decreaseObjectives(Main.ObjectiveType.NPC);

		}
		isRescued = true;
        
        
		if(assignedMachine != null)
		{
			assignedMachine.turnOnOffAnimation(false);
		}

		//idle_after
        DynamicSoundObject dynamicSoundObject = new DynamicSoundObject(GameObjectFactory.getGameObject(_prefabEnumForVoiceSounds, true, transform.position, null, 4.0f));
        dynamicSoundObject.playSound(SoundParams.getDefaultWithSoundType(dynamicSoundObject.getCurrentSoundType()));

		// Through the setter this writes killed and the backing field.
		_rescuedInitiated = true;		

		// The evacuation target is chosen once, here, by position and level; the later path
		// searches in updatePositionsToEvacuationPoint lead to it.
		_evacuationPoint = _evacuationsPointControl.getClossestEvacutionPoint(transform.position, _mbInteractiveObject.getLevel());
		// Loot and score are granted only once, and each only when its value is positive.
		if(_lootDroped == false)
		{
			_lootDroped = true;
			if(energyForThisElementOnDrop > 0)
			{
				_lootControl.generateLootInMyPosition(transform.position, _mbInteractiveObject.getLevel(), energyForThisElementOnDrop);
			}
			if(scoreForThisElement > 0)
			{
				GameGlobalVariables.LevelStats.SCORE += scoreForThisElement;
				
				CustomEvent customEvent = new CustomEvent("showScoreOverTarget");
				customEvent.addData(scoreForThisElement);
				customEvent.addData((_textControl ? _textControl.transform : transform));
				
				GameGlobalEventDispatcher.Instance.dispatchEvent(customEvent);
			}
          
		}
		
		if(_notFreedMarker)
		{
			Destroy(_notFreedMarker);
		}
		showHealthBarPermanently(false);
		// Marks nearby NPCs as permanently healed.
		checkAndFreeNpcsAround();
	}
	
	/// <summary>
	/// Teleports the NPC back to its start tile, but only when that tile can be reserved; the slot
	/// at the current ring index is released first.
	/// </summary>
	private void moveNPCToStartPoint()
	{
		updateMyGridPosition();
		if(_myStartPosition[0] != _myPosition[0] ||
			_myStartPosition[1] != _myPosition[1])
		{
			if(_gridReservationManager.fillTileWithMe(myID, _myStartPosition[0], _myStartPosition[1], _mbInteractiveObject.getLevel(), gameObject, false) == true)
			{
				int preReservedTileID = _actualReservedTileID;
				if(_gridReservationManager.fillTileWithMe(0, _reservedTilesArray[preReservedTileID][0],  _reservedTilesArray[preReservedTileID][1], _mbInteractiveObject.getLevel(), gameObject, false) == false)
				{
					print(gameObject.name +" "+ _reservedTilesArray[preReservedTileID][0] + " " + _reservedTilesArray[preReservedTileID][1]);
				}
				// The height comes from GameElements for this NPC's id, not from the current
				// transform.
				transform.position = new Vector3(_myStartPosition[0], GameElements.getAddYForThisObject(myID), _myStartPosition[1]);
			}
		}
	}
	
	/// <summary>
	/// Called at tile centres; at most once every NPCUPDATEVERYSEC seconds it rebuilds the path to
	/// the evacuation point and tries one step.
	/// </summary>
	private void updatePositionsToEvacuationPoint()
	{
		updateMyGridPosition();
		GroundLevel groundLevel = LevelGridControl.getInstance().getGroundLevel(_mbInteractiveObject.getLevel());
		if(Time.time>_countNextAIUpdate)
		{
			
			// An NPC standing on its evacuation tile is destroyed.
			if(_myPosition[0] == _evacuationPoint[0] && _myPosition[1] == _evacuationPoint[1])
			{
				Destroy(gameObject);
			}
			_actualNodes = null;
			_actualNodes = groundLevel.getAStar().search(_myPosition,_evacuationPoint, false, myID, _mbInteractiveObject.interactiveObject, null); 
			
			// The search result is used only when its first node is the NPC's own tile; movement
			// then starts at node 1.
			if(_actualNodes != null && _actualNodes[0][0] ==  _myPosition[0] && _actualNodes[0][1] == _myPosition[1])
			{
				_actualNodeID = 1;
				testMovement();
			}
			else
			{
				_actualNodeID = -1;
				_npcAnimationControl.isRuning = false;
			}
			_countNextAIUpdate = Time.time+GamePlay.NPC.NPCUPDATEVERYSEC;
		}
	}
	
	/// <summary>
	/// Sets the tile-centre flag and drops the path when the next node is missing or its tile can
	/// no longer be reserved.
	/// </summary>
	public void confirmThatIsOnTileCenter(bool isOnCenter)
	{
		_isOnTileCenter = isOnCenter;
		
		if(_actualNodeID > -1 && _actualNodeID < _actualNodes.Length && _actualNodes[_actualNodeID] != null)
		{
			if(_gridReservationManager.cheackIfIMayFillTileWithMe(myID, _actualNodes[_actualNodeID][0], _actualNodes[_actualNodeID][1],  _mbInteractiveObject.getLevel(), gameObject, false) == true)
			{
			}
			else
			{
				
				_actualNodeID = -1;
				_npcAnimationControl.isRuning = false;			
			}
		}
		else 
		{
			
			_actualNodeID = -1;
			_npcAnimationControl.isRuning = false;		
		}
	}
	
	public void switchIAmHitByReflectedFire(MirrorControl.HitByMirrorFireMessageStruct hitByMirrorFireMessageStructValue)
	{
		
	}
	
	/// <summary>
	/// Removes the pause listener added in onEndMouseEnter, clears aiming and turns the grid cursor
	/// back on.
	/// </summary>
	protected override void onMouseExitActions()
	{
		_contextPausingManager.removeEventListener("pause_event", handlePauseZoomInOut);
		iAmAimed = GameGlobalVariables.PLAYER_IS_AIMING = false;
		_gridControl.tunrOnOffGridCursor(true, false);
	}
	
	/// <summary>
	/// Listener for pause_event while the mouse is over the NPC.
	/// </summary>
	private void handlePauseZoomInOut(CustomEvent e)
	{
		try
		{
			// Dispatche a continue move
			// If mouse is still over NPC... then we are confused...
			if((bool)e.getData()[0] == false && ScreenWorldTools.getOfObjectFromScreen(GridControl.gameMousePositionV2) != gameObject)
			{
				// When pause ends with false and the cursor no longer points at this object, the
				// exit steps run now.
				onMouseExitActions();
			}
		}catch(Exception e3)
		{
			// hit at runtime our try-catch,
			// during run action we got a destroy the checked object.
			// then: removeEventListener it!		
			_contextPausingManager.removeEventListener("pause_event", handlePauseZoomInOut);
			print("gameObject doesn't exist, but script on it isn't null yet" + e3.Message);
		}
	}
	
	private void initBaseActions()
	{
		_onEndMouseExit = onEndMouseExit;
		_onInitMouseEnter = onInitMouseEnter;
		_onEndMouseEnter = onEndMouseEnter;
		_onInitMouseOver = onInitMouseOver;
		_onEndMouseOver = onEndMouseOver;
	}


	private void onEndMouseExit()
	{
		onMouseExitActions();
	}


    private bool onInitMouseOver()
	{
		return true;
	}	
	private void onEndMouseOver()
	{
		iAmAimed = GameGlobalVariables.PLAYER_IS_AIMING = true;
		_gridControl.tunrOnOffGridCursor(false, false);
	}

    private bool onInitMouseEnter()
    {
        return true;
    }
    /// <summary>
    /// Registers the pause listener; onMouseExitActions removes it, so enter and exit must stay
    /// paired.
    /// </summary>
    private void onEndMouseEnter()
    {
        _contextPausingManager.addEventListener("pause_event", handlePauseZoomInOut);
        iAmAimed = GameGlobalVariables.PLAYER_IS_AIMING = true;

        _gridControl.tunrOnOffGridCursor(false, false);
    }


	/// <summary>
	/// Stops the update timer and releases the sound control, so fUpdate does not run on a
	/// destroyed object.
	/// </summary>
	void OnDestroy()
    {
		FTimer.destroyTimer(ref _updateTimer);
        if(_soundControl != null)
            _soundControl.Clean();

        _soundControl = null;
    }	
	
	
}
