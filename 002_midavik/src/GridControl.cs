/*
 * Turns pointer input into player movement on a tiled, multi-level grid, and passes path-finder
 * events back to the animation, trigger and sound systems. Each LateUpdate, updateMovement
 * projects the pointer onto the current level to refresh lastHitPoint and
 * actualTargetGridPosition, then runs the bullet maker's ability and shooting updates. Unless an
 * ability, a shot, a web trap, a menu or drag mode blocks it, the hit point then goes through
 * mouseDownOnGround and StartMovingToPosition to the PathFinder. The PathFinder's start, step,
 * tile-change, stop and move-type events update isRunning, playerPosition and a back-and-forth
 * guard that can block the next move. setGroundLevel must run before any movement, because it
 * builds the PathFinder for the chosen level and sets which level colliders are active. Web-trap
 * escape progress, sound controls and pause handling share static flags in GameGlobalVariables and
 * singleton helpers fetched in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridControl : FMonoBehaviour {
	
	/// <summary>
	/// StartMovingToPosition hands this rate to every PathFinder.MoveToPosition call, whatever rate
	/// its caller passes in.
	/// </summary>
	const float _PLAYER_ASTAR_RATE = 0.17f;
    const float _PLAYER_MOVE_TYPE_DELAY = 2.5f;
    
	const bool _PLAYER_MOVE_TYPE_DELAY_ENABLED                          = true;
    const bool _WIND_AUTOMOVE_STICK_CURSOR_ENABLED                      = true;

    /// <summary>
    /// The move-type state counted most recently by OnMoveTypeState. A second counted event must
    /// report the other of the two watched states.
    /// </summary>
    private PathFinder.MoveStateLog                 _lastCachedMoveState;

    /// <summary>
    /// Unit direction from the player to the move point at the last counted move-type event.
    /// OnMoveTypeState compares the next direction against it with a dot product.
    /// </summary>
    private Vector2                                 _prevMoveDir;

	/// <summary>
	/// Player tile as [x, z, level]. Index 2 is set by setGroundLevel, and indices 0 and 1 come
	/// from OnChangeTile or from rounding the transform position.
	/// </summary>
	[HideInInspector] public int[] playerPosition;
	private int	_myID = 9;
	[HideInInspector] public static Vector2 gameMousePositionV2;
    private Vector2 _cachedLastGameMousePositionV2 = Vector2.zero;
    
	/// <summary>
	/// Last requested destination tile as [x, z, level]. The level is always copied from
	/// playerPosition[2].
	/// </summary>
	[HideInInspector] public int[] playerTarget;

	
	/// <summary>
	/// While set, held or released pointer input does not start movement. onUpButtonAction clears
	/// it on every release.
	/// </summary>
	[HideInInspector] public bool omitNextClick;
	[HideInInspector] public int[] actualTargetGridPosition;
	/// <summary>
	/// Set by closeFreezingMode, so a press that is still held cannot move the player until the
	/// pointer is released.
	/// </summary>
	[HideInInspector] public bool waitForMouseUp;
	[HideInInspector] public bool reloadOnUp;
	[HideInInspector] public bool _mouseOnGridTillEndOfDropAnimation;
	/// <summary>
	/// Object aimed at with an elemental weapon. While it is set, updateMovement does not start
	/// ground movement, and onUpButtonAction clears it.
	/// </summary>
	[HideInInspector] public GameObject fireOrWindTarget;

	[HideInInspector] public Transform player;

	[HideInInspector] public Vector3 gridLightPosition;
	/// <summary>
	/// True on frames where the pointer position differs from the previous LateUpdate, or when a
	/// new press starts. OnMoveTypeState counts only events that arrive while this is false.
	/// </summary>
	private bool _hasMousePositionChangedSinceLastUpdate;
    /// <summary>
    /// Set once OnMoveTypeState has counted two opposing move attempts. StartMovingToPosition then
    /// refuses to move until the pointer moves or a new press resets this flag.
    /// </summary>
    private bool _blockNextMove;
    private int _countMoveTypeChange;
	
	public GameObject target;
	
	public Vector3 lastHitPoint;
	
	/// <summary>
	/// Offset from the camera root to the player's feet, recorded by SetDefaultVecFromCamToPlayer.
	/// updateHitPoint uses it to correct the hit point for camera lag.
	/// </summary>
	private Vector3			_beginVecFromCamToPlayer;
	private bool			isClickToFire;
	
	private BulletMaker 				_bulletMaker;
	private LevelGridControl 			_levelGridControl;
	private ContextGridIconControl 		_contextGridIconControl;
	private GroundLevel 				_currentGroundLevel;
    private GroundTrigerControl         _lastGroundTrigerControl;
	private IPathFinder					_myPathFinder;
	private PlayerAnimationControl		_playerAnimationControl;
    public GameObject npcUnderMouse;

	public struct AudioParams {
		public float volume;
		public float delay;
	}
	
    /// <summary>
    /// Adds up frame time and externally added time. Nothing in this class reads the total back.
    /// </summary>
    private float _countTimeToUpdateRun;
    private GameObject _currentGridCursorInstant;
	private MBInteractiveObject _mbInteractive;
	private Transform _playerTransform;
	private TriggerController _triggerController;
    private ErrorInfo3DTextControl _errorInfo3DTextControl;
    private ContextPausingManager _contextPausingManager;

	private bool _isRunning;
	private bool _isShooting;
	private static GridControl _meInstance;

	/// <summary>
	/// Setting this to false also stops the PathFinder and the run animation through
	/// resetAllMovement. Setting it to true only stores the flag.
	/// </summary>
	public bool isRunning {
		get {
			return _isRunning;
		}
		set {
			_isRunning = value;
			if(!value) {
				resetAllMovement();
			}
		}
	}

	public bool isShooting {
		get {
			return _isShooting;
		}
		set {
			_isShooting = value;
		}
	}
	
    /// <summary>
    /// Every singleton and player component used later is resolved here. Because of this, other
    /// classes should not call methods of this class before Awake.
    /// </summary>
    void Awake() {
		_mbInteractive = Main.GetPlayer().GetComponent<MBInteractiveObject>();
		switchCursorTexture(false, Vector3.zero);
		_playerTransform = Main.GetPlayer().transform;
		_bulletMaker = BulletMaker.getInstance();
		// Index 2 of playerPosition and playerTarget holds the ground level. It starts at 0 until
		// setGroundLevel changes it.
		playerPosition = new int[3];
        playerPosition[2] = 0;
		actualTargetGridPosition = new int[2];
        actualTargetGridPosition[0] = 0;
        actualTargetGridPosition[1] = 0;
        _triggerController = TriggerController.getInstance();
        _levelGridControl = LevelGridControl.getInstance();      
        _gridLightRenderer = Main.FindGameObject("GridLight").transform.Find("Grid_light_plane_mesh").GetComponent<MeshRenderer>();        
        _errorInfo3DTextControl = ErrorInfo3DTextControl.getInstance();
        _contextGridIconControl = ContextGridIconControl.getInstance();
		player = Main.GetPlayer().transform;
		_playerAnimationControl = PlayerAnimationControl.getInstance();
		playerTarget = new int[3];
		playerTarget[2] = 0;
        _contextPausingManager = ContextPausingManager.getInstance();
		_contextGridIconControl.setTexture("walk", GameGlobalVariables.Colors.GRID_LIGHT_WALK, 0);
        // Pause events reach handlePause, which pauses or resumes the PathFinder. The listener is
        // removed in OnDestroy.
        _contextPausingManager.addEventListener("pause_event", handlePause);
	}

	/// <summary>
	/// A change of gameplay zoom stops any current run through StopOnEvent.
	/// </summary>
	void OnEnable() {
		GameGlobalEventDispatcher _gameGlobalEventDispatcher = GameGlobalEventDispatcher.Instance;
		_gameGlobalEventDispatcher.addEventListener("gameplayZoomWasChanged", StopOnEvent);
	}

	void OnDisable() {
		GameGlobalEventDispatcher _gameGlobalEventDispatcher = GameGlobalEventDispatcher.Instance;
		// A Unity object that has been destroyed compares as false, so this check skips removing
		// the listener when the dispatcher is already gone during teardown.
		if (_gameGlobalEventDispatcher) {
			_gameGlobalEventDispatcher.removeEventListener("gameplayZoomWasChanged", StopOnEvent);	
		}
	}

	void StopOnEvent(CustomEvent customEvent) {
		isRunning = false;
	}

	public IPathFinder getPlayersPathFinder() {
		return _myPathFinder;
	}

	/// <summary>
	/// Calls into the PathFinder, which exists only after setGroundLevel has run at least once.
	/// </summary>
	public int getCurrentPathFinderClock() {
		return _myPathFinder.getCurrentClock();
	}
	
	/// <summary>
	/// Builds the per-character sound control now and rebuilds it each time the active character id
	/// changes. The unisex control is shared by all characters.
	/// </summary>
	void Start() {
        UpdatePlayerSoundControll(MainSwitchController.getInstance().currentCharacterId);
        MainSwitchController.getInstance().OnChangeCharacterID += UpdatePlayerSoundControll;

        playerUnisexSoundControl = new BaseSoundControl(player.gameObject, SoundNames.UNISEX_PLAYER_SOUNDS_DICT, "Sounds/Player/", true);        

        CooldownIconAnimator.getInstance().turnOnOffCooldown(0, false);
	}
	

    /// <summary>
    /// Returns null before Awake has found the player's MBInteractiveObject. Otherwise it casts
    /// that object's interactiveObject to InteractivePlayer.
    /// </summary>
    public InteractivePlayer getInteractivePlayerObject() {
        if (_mbInteractive == null) {
            return null;
        }
        return (InteractivePlayer) _mbInteractive.interactiveObject;
    }

    /// <summary>
    /// Moves the player's registration in the level grid to the tile under its transform. Order
    /// matters: the old registration is removed first, then playerPosition is recomputed, and only
    /// then is the object filled in at the new tile.
    /// </summary>
    public void registerTileWherePlayerReallyIsStandingOn() {
        GroundLevel currentGroundLevel = _levelGridControl.getGroundLevel(_mbInteractive.getLevel());
        _mbInteractive.interactiveObject.unRegister();
        _updateMyGridPosition();
        currentGroundLevel.fillInteractiveObject(
            _mbInteractive.interactiveObject,
            playerPosition[0],
            playerPosition[1]
        );
    }

    /// <summary>
    /// Returns only the first entry of the player's cached taken area.
    /// </summary>
    public Int3 GetPlayerCachedTakenArea() {
        return _mbInteractive.interactiveObject.getCachedTakenArea()[0];
    }

    public void SetProperAmbientSoundsAccordingToEnviroment(Dictionary<string, string[]> pSoundsConfigDict, string pResourcesPath) {
        ambientSoundObjectAlt = new AmbientSoundObjectAlt(player.gameObject, pSoundsConfigDict, pResourcesPath);
    }

#region SoundControl
	
	public ISoundControl soundControl;
    public ISoundControl playerUnisexSoundControl;
    public AmbientSoundObjectAlt ambientSoundObjectAlt;
	
	/// <summary>
	/// Cleans up and drops the previous character's sound control before making the new one. Id 0
	/// and id 1 each get their own sound set and folder. Any other id leaves soundControl null, and
	/// that null is still passed to the audible object.
	/// </summary>
	private void UpdatePlayerSoundControll(int currentCharacterId) {
		if(soundControl != null) {
			soundControl.Clean();
			soundControl = null;
		}
		
		if(currentCharacterId == 0) {
            soundControl = new BaseSoundControl(player.gameObject, SoundNames.PLAYER_MALE_SOUNDS_DICT, "Sounds/Player/Jake/", true);
		} else if (currentCharacterId == 1) {
            soundControl = new BaseSoundControl(player.gameObject, SoundNames.PLAYER_FEMALE_SOUNDS_DICT, "Sounds/Player/Ashley/", true);
		}
		
		_audibleObject.assignSoundControl(soundControl);
	}

	public void playGetHitByProjectileSound() {
		soundControl.playSound("PlayerHitByProjectile", -1, false, false, true, false, false);
	}

	public void playGetHitByMeleeSound() {
		soundControl.playSound("PlayerHitByMelee", -1, false, false, true, false, false);
	}
	
	public void playGetHitInShieldSound() {
        playerUnisexSoundControl.playSound(new SoundParams(
            "PlayerHitInShield",
            -1,
            false,
            false,
            true,
            false,
            false,
            Vector3.zero,
            string.Empty,
            0,
            false,
			0.1f
        ));
    }
    
#endregion SoundControl
	
	/// <summary>
	/// Leaves web mode and hides cooldown slot 0. releaseFromWeb calls this once the escape counter
	/// runs out.
	/// </summary>
	public void destroyWeb() {
		GameGlobalVariables.PLAYER_IS_IN_WEB_MODE = false;
        CooldownIconAnimator.getInstance().turnOnOffCooldown(0, false);
	}
	
	private float _netTimeCounter;
	private FTimer _webTimer;
	
	/// <summary>
	/// Refills the escape counter to WEB_MODE_MAX_TIME and restarts the one-second tick. It does
	/// nothing if the player is already trapped, so a second trap does not reset progress made so
	/// far.
	/// </summary>
	public void resetWebCounter() {
		if(GameGlobalVariables.PLAYER_IS_IN_WEB_MODE) {
			return;
		}
		_netTimeCounter = GamePlay.Player.WEB_MODE_MAX_TIME;
        _netTimeToAddNextValue = 1.0f;
	}

	/// <summary>
	/// While trapped, the escape counter climbs back by WEB_MODE_HIT_TIME once per second, capped
	/// at WEB_MODE_MAX_TIME. The cooldown icon shows 1 - counter / max. For example, if the max
	/// were 10 and the counter 4, the icon would show 0.6.
	/// </summary>
	private void decreaseTimeWhenPlayerIsTraptInWeb() {
		if(!GameGlobalVariables.PLAYER_IS_IN_WEB_MODE) {
			return;
		}
        // Counts down one second of real frame time before each refill step.
        _netTimeToAddNextValue -= Time.deltaTime;
        if (_netTimeToAddNextValue < 0) {
            _netTimeToAddNextValue = 1;
            _netTimeCounter += GamePlay.Player.WEB_MODE_HIT_TIME;
            if (_netTimeCounter > GamePlay.Player.WEB_MODE_MAX_TIME) {
                _netTimeCounter = GamePlay.Player.WEB_MODE_MAX_TIME;
            }
            CooldownIconAnimator cooldownIconAnimator = CooldownIconAnimator.getInstance();
            cooldownIconAnimator.turnOnOffCooldown(0, true);
            cooldownIconAnimator.setCooldown(0, 1 - _netTimeCounter / GamePlay.Player.WEB_MODE_MAX_TIME);
        }
	}
	
	/// <summary>
	/// Each input release while trapped takes WEB_MODE_MINUT_TIME off the counter. When the counter
	/// reaches zero or below, the web is destroyed together with the energy net. A call without
	/// input only refreshes the icon, or frees the player if the counter is already at zero.
	/// </summary>
	public void releaseFromWeb(bool pIsInput = false) {
		// A release that ends a click-to-fire on an elemental target does not count toward
		// escaping.
		if(pIsInput && isClickToFire) {
			return;
		}
		
		if(GameGlobalVariables.PLAYER_IS_IN_WEB_MODE) {
			// While any menu is open, the counter and the icon stay as they are.
			if(GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) {
			  return;
			}
			if (pIsInput) {
				_netTimeCounter -= GamePlay.Player.WEB_MODE_MINUT_TIME;
			}
			if(_netTimeCounter <= 0) {
				destroyWeb();
				Robot10BulletMaker.DestroyEnergyNet();
				return;
			}
			
			CooldownIconAnimator cooldownIconAnimator = CooldownIconAnimator.getInstance();
            cooldownIconAnimator.turnOnOffCooldown(0, true);
            cooldownIconAnimator.setCooldown(0, 1 - _netTimeCounter / GamePlay.Player.WEB_MODE_MAX_TIME);
		}
	}
	
	public void handlePlayKillSound() {
		if(soundControl != null) {
	        soundControl.playSoundIncludingDelay(
				SoundParams.getDefaultWithSoundType("PlayerKill"),
	            GameGlobalVariables.Sounds.Random.CHANCE
			);
		}
	}
	
	
	/// <summary>
	/// Finds the component on the "Grid" object the first time and keeps it in a static field.
	/// Later calls return that cached component.
	/// </summary>
	public static GridControl getInstance() {
		if (_meInstance == null) {
			_meInstance = Main.FindGameObject("Grid").GetComponent<GridControl>();
		}
		return _meInstance;
	}

    #region main update
    /// <summary>
    /// Raycasts up to 50 units from the main camera through the pointer and sends OnMouseDown to
    /// whatever it hits. Receivers are optional.
    /// </summary>
    private void sendOnMouseDownEvent() {
		RaycastHit hit;
		Ray ray = CameraSelection.getMainCamera().ScreenPointToRay(GameplayInput.MainInputPointer.currentPosition);
		if(Physics.Raycast (ray, out hit, 50)) {
			hit.transform.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void updateMouseWhileShooting() {
		if(fireOrWindTarget == null) {
			return;
		}

	}
	
	/// <summary>
	/// Movement runs in LateUpdate and is skipped completely while any menu is open.
	/// </summary>
	void LateUpdate() {
		if(isPause()) {
			return;
		}
		updateMovement();
	}


	bool isPause() {
		return GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu");
	}

	/// <summary>
	/// Runs the whole input pipeline for one frame. It tracks pointer changes, updates the hit
	/// point, handles press-down targeting, and updates abilities and shooting. It then returns
	/// early during a dodge or a shot. Releases are handled next, and movement is considered only
	/// while the pointer is still held. Each guard returns early, so the order of the guards
	/// decides which state wins.
	/// </summary>
	private void updateMovement() {
        // Any pointer motion resets the back-and-forth guard. After that, moving the mouse is
        // enough to unblock a move that OnMoveTypeState blocked.
        if (_cachedLastGameMousePositionV2 != GameplayInput.MainInputPointer.currentPosition) {
            _hasMousePositionChangedSinceLastUpdate = true;
            _countMoveTypeChange = 0;
            _blockNextMove = false;
        }
        else {
            _hasMousePositionChangedSinceLastUpdate = false;
        }

        _cachedLastGameMousePositionV2 = GameplayInput.MainInputPointer.currentPosition;
        // The hit point is recomputed only while the left button is down or held. When the pointer
        // is not pressed, lastHitPoint keeps its last value.
        if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)) {
            updateHitPoint();
        }

        _countTimeToUpdateRun += Time.deltaTime;
        
        // A new press outside the game screen or in drag mode stops the frame's processing here,
        // before the bullet maker updates.
        if (GameplayInput.MainInputPointer.down) {
            if (!GFTools.isMousePositionOnGameScreen()) {
                return;
            }

            npcUnderMouse = null;
            if (GameGlobalVariables.IS_IN_DRAG_MODE) {
                return;
            }
            
            // A new press always counts as a fresh intent, so the back-and-forth guard and
            // waitForMouseUp are cleared even if the pointer did not move.
            _hasMousePositionChangedSinceLastUpdate = true;
            _countMoveTypeChange = 0;
            _blockNextMove = false;
            
            waitForMouseUp = false;
            
            if (!omitNextClick && GameGlobalVariables.MOUSE_CONTROL_TYPE == GameGlobalVariables.MouseControlTypes.MOVE_TO_MOUSE_POSITION) {
                waitForMouseUp = false;
                GameObject shootTarget = ScreenWorldTools.getOfObjectFromScreen(GameplayInput.MainInputPointer.currentPosition);
                bool isElementalWeaponMode =
                    GameGlobalVariables.WEAPON_MODE == WeaponModes.WIND ||
                    GameGlobalVariables.WEAPON_MODE == WeaponModes.FIRE ||
                    GameGlobalVariables.WEAPON_MODE == WeaponModes.WATER ||
                    GameGlobalVariables.WEAPON_MODE == WeaponModes.EARTH;
                // A press lands on the current elemental target only when the object under the
                // pointer shares that target's root. In that case the cursor is frozen, the press
                // is marked as click-to-fire, and the target receives OnMouseDown. Any other press
                // clears click-to-fire.
                if(isElementalWeaponMode && fireOrWindTarget != null && shootTarget != null && shootTarget.transform.root.gameObject == fireOrWindTarget) {
                    actionOnFreezeMousePosition(true, fireOrWindTarget.transform.position);
                    isClickToFire = true;

                    fireOrWindTarget.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                }
                else {
                    actionOnFreezeMousePosition(false, Vector3.zero);
                    isClickToFire = false;
                }
            }
        }
		
		// Abilities and shooting are updated on every unpaused frame that passes the press-down
		// checks, before any of the movement guards below.
		_bulletMaker.updateAbilities();
		_bulletMaker.updateShooting();
		decreaseTimeWhenPlayerIsTraptInWeb();
		
		// While a dodge is running or the player is shooting, input does not change the path.
		if(_bulletMaker.isAbilityInProgress(Abilities.DODGE)) {
			return;
		}
		
		if(_bulletMaker.playerIsShooting()) {
			return;
		}
		

		IInteractiveObject iObject;
		GroundLevel currentGroundLevel = _levelGridControl.getGroundLevel(playerPosition[2]);
		iObject = currentGroundLevel.getInteractiveObject(playerPosition[0], playerPosition[1]);
		GameObject objectStandingOn = null;
		if(iObject != null) {
			objectStandingOn = iObject.getGameObject();
		}
		bool isWaitingForMouseUp = waitForMouseUp;
		bool isOmittingClick = omitNextClick;
        
        // On release in drag mode the frame ends here. Otherwise the release counts toward
        // escaping the web, unless the crystal weapon skill was used in this same frame. After
        // that, the release handling in onUpButtonAction runs.
        if(GameplayInput.MainInputPointer.up) {
        	if(GameGlobalVariables.IS_IN_DRAG_MODE) {
				return;
			}	
			// The drag-mode test is already false at this point, because the release branch
			// returned above when drag mode was on.
			if(!GameGlobalVariables.IS_IN_DRAG_MODE && _bulletMaker.getWeaponSkillController().getLastUseFrame(WeaponModes.CRYSTAL) != Time.frameCount) {
				releaseFromWeb(true);	
			}
			onUpButtonAction();
		}
		// Release frames also enter this block, but the pointer.active check further down stops
		// them before any movement starts.
		if(GameplayInput.MainInputPointer.active || GameplayInput.MainInputPointer.up) {
			if(!GameGlobalVariables.STOP_THE_GAME && !GameGlobalVariables.IS_IN_DRAG_MODE) {
				if(isWaitingForMouseUp) {
					return;	
				}
				if(GameGlobalVariables.IS_IN_DRAG_MODE) {
					return;	
				}
				if(GameGlobalVariables.PLAYER_IS_IN_WEB_MODE) {
					return;	
				}
				if(isOmittingClick) {
					return;	
				}
				
				// A press whose time value is still under 0.15 on a target the lightning bolt can
				// attack only stops the run animation. This keeps a short tap on an enemy from
				// also sending the player walking.
				if(GameplayInput.MainInputPointer.active) {
					if(GameplayInput.MainInputPointer.time < 0.15f) {
						if(_bulletMaker.canAttackTarget(_bulletMaker.lightnigBolt.target, false)) {
							_playerAnimationControl.isRunning = false;
                            return;
						}
					}
				}
				
				// No ground movement is started while an elemental weapon is active.
				if(GameGlobalVariables.isActiveElementalWeapon()) {
					return;
				}
				
				if(!GameplayInput.MainInputPointer.active) {
					return;
				}
				
				Vector3 useHitPointPos = new Vector3(
					gridLightPosition.x,
					_playerTransform.position.y,
					gridLightPosition.z	
				);

				iObject = currentGroundLevel.getInteractiveObject(MathTools.getRoundedInt(useHitPointPos.x),
															 MathTools.getRoundedInt(useHitPointPos.z));
				
				// Ground movement starts only when no fire or wind target is selected, and always
				// as a plain move rather than click-to-fire.
				if(fireOrWindTarget == null) {
					handleMovementsAccordingToMoveMode(false);
				}
			}
		}
		
	}
    #endregion main update

    /// <summary>
    /// Records whether the player is centred on a tile. When the player reaches a centre while the
    /// shooting animation plays, the run is stopped so the shot happens from the tile centre.
    /// </summary>
    public void confirmThatIsOnTileCenter(bool isOnCenter) {
        GameGlobalVariables.PLAYER_IS_ON_TILE_CENTER = isOnCenter;
        if(isOnCenter && _playerAnimationControl.isShooting) {
            isRunning = false;
        }
    }
    
    public GroundLevel getCurrentGroundLevel() {
        return _currentGroundLevel;
    }
    
	/// <summary>
	/// Projects the pointer onto level geometry and updates lastHitPoint, gridLightPosition and
	/// actualTargetGridPosition when the point lies inside the level. It returns Vector3.zero when
	/// it succeeds or when the pointer is off screen. When the point falls outside the level it
	/// returns a non-zero position just above the point, which mouseDownOnGround treats as an error
	/// location.
	/// </summary>
	private Vector3 updateHitPoint() {
		if(!GFTools.isMousePositionOnGameScreen()) {
			return Vector3.zero;
		}
		
		_updateMyGridPosition();
		
		Vector3 posTarget = ScreenWorldTools.getWorldPointOnMeshFromScreenEveryLayer(GameplayInput.MainInputPointer.currentPosition);
		int posTargetX = Mathf.RoundToInt(posTarget.x);
		int posTargetZ = Mathf.RoundToInt(posTarget.z);
		GameObject objectOnScreen = ScreenWorldTools.getOfObjectFromScreen(GameplayInput.MainInputPointer.currentPosition);
		// The point is used if nothing is under the pointer, if the object under it is tagged as
		// environment or ground, or if drag mode is off.
		if(objectOnScreen == null || (objectOnScreen != null && (objectOnScreen.tag == "EnviroElements" || objectOnScreen.tag == "Ground")) || !GameGlobalVariables.IS_IN_DRAG_MODE) {
			// Levels are stacked 5 units apart, so only hits below the current level's height band
			// count. For example, on level 1 the hit's y must be less than CURRENT_LEVEL_ADD_Y -
			// 0.099 + 5.
			if(_currentGroundLevel != null && posTarget.y < LevelGridControl.CURRENT_LEVEL_ADD_Y - .099f + _currentGroundLevel.getLevel() * 5) {
				if(_levelGridControl.isTileInsideLevel(posTargetX, posTargetZ)) {
					lastHitPoint = new Vector3(
						posTarget.x, 
						Mathf.Round(posTarget.y), 
						posTarget.z
					);
					gridLightPosition = lastHitPoint;
					actualTargetGridPosition[0] = posTargetX;
					actualTargetGridPosition[1] = posTargetZ;
				}
				else {
					// The returned y is raised by 1.5 so the error text appears above the point.
					// It can never equal Vector3.zero when CURRENT_LEVEL_ADD_Y is not -1.5.
					return new Vector3(posTarget.x, LevelGridControl.CURRENT_LEVEL_ADD_Y + 1.5f, posTarget.z);
				}
			}
		}
		
		
		
		// Without camera switching, the hit point's x and z are moved by the difference between
		// the player's feet and where the camera root plus the recorded offset places them, to
		// make up for camera lag. With camera switching, x and z snap to the rounded tile instead.
		if(!GameGlobalVariables.SWITCH_CAM) {		
			Vector3 andPos =  CameraSelection.getMainCameraRoot().position + _beginVecFromCamToPlayer;
			Vector3 andPos2 = new Vector3(
				((Component) player).transform.position.x,
    			((Component) player).transform.position.y - GamePlay.DEFAULT_HALF_OBJECTS_SIZE,
    			((Component) player).transform.position.z
    		);
			Vector3 v1 = andPos2 - andPos;
			lastHitPoint.x += v1.x;
			lastHitPoint.z += v1.z;
		}
		else {
			lastHitPoint.x = posTargetX;
			lastHitPoint.z = posTargetZ;
		}
		
		return Vector3.zero;
	}
	
	/// <summary>
	/// Sends the player to an object's tile, even though that object normally blocks its own tiles.
	/// Returns false when the object sits on a different level, or when no run was running after
	/// the request. Returns true when the object takes no fields.
	/// </summary>
	public bool autoMoveToObject(GameObject objectParam) {
		Int3[] takenFields = _levelGridControl.getAllTakenFields(objectParam);
		if(takenFields.Length > 0) {
			// Only the level of the first taken field is compared with the current level.
			if(takenFields[0].y != _currentGroundLevel.getLevel()) {
				return false;
			}
			if(objectParam != null ) {
				// The object's tiles are temporarily marked free (grid value 0, no interactive
				// object) so the path finder can target them. The original grid values are saved
				// in the same order as takenFields so they can be put back.
				List<int> currentAccesibleGridValues = new List<int>();
				for(int i=0; i < takenFields.Length; i++) {
					currentAccesibleGridValues.Add(_currentGroundLevel.getLevelGridValueAtPosition(takenFields[i].x , takenFields[i].z));
					_currentGroundLevel.fillLevelGrid(takenFields[i].x, takenFields[i].z, 0);
					_currentGroundLevel.fillInteractiveObject(takenFields[i].x, takenFields[i].z, (GameObject) null);
				}
				Vector3 positionOfObject = objectParam.transform.position;
				setTheHitPointToThisTile(positionOfObject.x, positionOfObject.z, 0.3f);
				mouseDownOnGround(true, true);
				GameGlobalVariables.PLAYER_IS_AIMING = false;
				// Restores the saved grid values and registers the object on each tile again. This
				// happens after the path has been requested, so the move was planned against the
				// temporarily freed tiles.
				for(int i=0; i < takenFields.Length; i++) {
					_currentGroundLevel.fillLevelGrid(takenFields[i].x, takenFields[i].z, currentAccesibleGridValues[i]);
					_currentGroundLevel.fillInteractiveObject(takenFields[i].x, takenFields[i].z, objectParam);
				}
				// _isRunning is read right after the request, so the result depends on whether the
				// PathFinder has already raised its start event by this point.
				if(!_isRunning) {
					return false;
				}
			}
		}
		return true;
	}
	
	private enum AutoMoveMode {
		SHOT_WIND_ON_COMPLETE = 1,
		SHOT_FIRE_ON_COMPLETE = 2,
		ONLY_RUN	= 3
	}	
	
	private void handleMovementsAccordingToMoveMode(bool isClickToFireParam) {
		if(!isClickToFireParam) {
            GameGlobalVariables.FREEZED_MOUSE_CURSOR = false;
			bool omitLastNode = determineOmitLastNodeAccordingToCurrentTarget();
			mouseDownOnGround(false, false, omitLastNode);
		}
	}
	
	/// <summary>
	/// Returns true when the current target's interactive id is in the cell-slot or lift activator
	/// lists. The path is then requested with its last node omitted. A missing target or a target
	/// without an interactive object gives false.
	/// </summary>
	private bool determineOmitLastNodeAccordingToCurrentTarget() {
		bool omitLastNode = false;
		if(target != null) {
			MBInteractiveObject mb = target.GetComponent<MBInteractiveObject>();
			if(mb != null && mb.interactiveObject != null) {
				int id = mb.interactiveObject.getId();
				if(System.Array.IndexOf(PropertiesController.CELL_SLOTS_ACTIVATORS, id) != -1 ||
				System.Array.IndexOf(PropertiesController.LIFT_ACTIVATORS, id) != -1) {
					omitLastNode = true;
				}
			}
		}
		return omitLastNode;
	}
	
	/// <summary>
	/// Runs on every pointer release. It clears the click and freeze flags, tries to walk toward an
	/// NPC under the pointer, and drops the elemental target.
	/// </summary>
	private void onUpButtonAction() {
		omitNextClick = false;
		waitForMouseUp = false;
        GameGlobalVariables.FREEZED_MOUSE_CURSOR = false;
		reloadOnUp = true;
        reloadOnUp = false;
		startRunningToNpc();
		fireOrWindTarget = null;
	}
	
	private void checkAndUpdatePosToNpc(GameObject pNpc) {
		if(npcUnderMouse == null) {
			return;
		}
		NPCControl npcControl = npcUnderMouse != null ? npcUnderMouse.GetComponent<NPCControl>() : null;
		if(npcControl != null && !npcControl.isRescued) {
			npcUnderMouse.SendMessage("startRunning");
		}
	}
	
	/// <summary>
	/// Only a raycast target on layer 15 counts as an NPC. If the player is already within one
	/// tile, the NPC is told to start running. Otherwise the player walks to it, and OnMoveComplete
	/// sends that message on arrival.
	/// </summary>
	private void startRunningToNpc() {
		Transform target = RayCastHelper.getTarget();
		npcUnderMouse = null;
		if(target != null) {
			if(target.gameObject.layer != 15) {
				return;
			}
			npcUnderMouse = target.gameObject;
			
			if(playerIsAbleToHealNpcWithoutMove(target, _playerTransform)) {
				checkAndUpdatePosToNpc(npcUnderMouse);
			}
			else {
				updatePositionToNpc();
			}
		}
	}
	
	/// <summary>
	/// True when the player's rounded tile is within one tile of the NPC's tile on both axes,
	/// diagonals included. Example: an NPC at (3.4, 7.6) rounds to (3, 8) and a player at (4.2,
	/// 9.1) rounds to (4, 9); both differences are 1, so the result is true.
	/// </summary>
	public bool playerIsAbleToHealNpcWithoutMove(Transform pNpc,Transform pPlayer) {
		Int2 npcTilePos = new Int2(Mathf.RoundToInt(pNpc.position.x), Mathf.RoundToInt(pNpc.position.z));
		Int2 playerTilePos = new Int2(Mathf.RoundToInt(pPlayer.position.x), Mathf.RoundToInt(pPlayer.position.z));
		
		return (
			npcTilePos.x - 1 <= playerTilePos.x &&
			npcTilePos.x + 1 >= playerTilePos.x &&
			npcTilePos.y - 1 <= playerTilePos.y &&
			npcTilePos.y + 1 >= playerTilePos.y 
		);
	}
	
	/// <summary>
	/// Turns lastHitPoint into a path request. It is skipped while play is not allowed or locked.
	/// Manual clicks refresh the hit point first, and auto moves use the point their caller already
	/// set.
	/// </summary>
	private void mouseDownOnGround(bool takeInAccountStopShootAnimation = true, bool pIsAutoMove = false, bool omitLastNode = false) {
		if(!GameGlobalVariables.MAY_PLAY || GameGlobalVariables.MAY_PLAY_BUTTON_LOCK) {
			return;
		}

		Int2 gridLightPos;
		gridLightPos.x = MathTools.getRoundedInt(lastHitPoint.x);
		gridLightPos.y = MathTools.getRoundedInt(lastHitPoint.z);

		if(!pIsAutoMove) {
			Vector3 errorValue = updateHitPoint();
			if(errorValue != Vector3.zero) {		
				_errorInfo3DTextControl.enableErrorInfo(errorValue, ErrorCommunicats.ACTION_OUTSIDE_LEVEL_BORDERES, 1);
				// For a click outside the level, a border error is shown and the stored target is
				// set back to the player's own tile, so a later move does not reuse the invalid
				// point.
				lastHitPoint = new Vector3(playerPosition[0], LevelGridControl.CURRENT_LEVEL_ADD_Y + _currentGroundLevel.getLevel() * 5, playerPosition[1]);
				actualTargetGridPosition[0] = playerPosition[0];
				actualTargetGridPosition[1] = playerPosition[1];
				return;
			}
		}

        // The target tile is recorded even in drag mode, where the early return below stops the
        // actual movement unless the player is throwing an object off.
        playerTarget[0] = MathTools.getRoundedInt(lastHitPoint.x);
        playerTarget[1] = MathTools.getRoundedInt(lastHitPoint.z);
        playerTarget[2] = playerPosition[2];

		if(GameGlobalVariables.IS_IN_DRAG_MODE && !GameGlobalVariables.PLAYER_IS_THROWING_OBJECT_OFF) {
			return;		
		}
		
		Float2 worldPointToMove = new Float2(lastHitPoint.x, lastHitPoint.z);
		StartMovingToPosition(
			movePosition: worldPointToMove,
			useAStar: true,
			aStarRate: _PLAYER_ASTAR_RATE,
			omitLastNode: omitLastNode,
			stopShootingAnim: takeInAccountStopShootAnimation
		);
	}

	/// <summary>
	/// Returns a default Int3 before Awake has found the player's MBInteractiveObject. Otherwise it
	/// returns the first cached field taken by the player.
	/// </summary>
	public Int3 getRegisteredTileByPlayer() {
		if(_mbInteractive == null) {
			return new Int3();
		}
		return _mbInteractive.interactiveObject.getCachedTakenFirstField();
	}

	private MeshRenderer _gridLightRenderer;
	public void tunrOnOffGridCursor(bool isOn, bool withTileHightlight = false) {
        _gridLightRenderer.enabled = false;
	}
	
	/// <summary>
	/// Snaps the given world x and z to the nearest tile, puts the hit point addY above the current
	/// level base, and refreshes the context icon for that tile.
	/// </summary>
	public void setTheHitPointToThisTile(float x, float z, float addY = 0.3f) {
		int xInt = MathTools.getRoundedInt(x);
		int zInt = MathTools.getRoundedInt(z);
		
		actualTargetGridPosition[0] = xInt;
		actualTargetGridPosition[1] = zInt;
		lastHitPoint = new Vector3(xInt, LevelGridControl.CURRENT_LEVEL_ADD_Y + addY, zInt);
		updateContextIcon(xInt, zInt);	
	}
	
	/// <summary>
	/// Ends elemental aiming. Fire is switched off unless the weapon is wind, the fire target is
	/// cleared, and the context icon is refreshed for the last target tile.
	/// </summary>
	public void closeFreezingMode(bool pSendMessageOnMouseExit = true) {
        if(GameGlobalVariables.WEAPON_MODE != WeaponModes.WIND) {
        	_bulletMaker.switchFire(false, false, false, true, true);
		}
		// The pointer must be released before it can move the player again, so a press held
		// through the end of aiming does not turn into a walk.
		waitForMouseUp = true;
		GameGlobalVariables.FREEZED_MOUSE_CURSOR = false;		
		_bulletMaker.setTheTargetForFire(null);
		updateContextIcon(actualTargetGridPosition[0], actualTargetGridPosition[1]);
	}
	
	/// <summary>
	/// minusResources is a per-second amount scaled by the frame time. Example: 30 per second at
	/// 0.02 s per frame costs 0.6. When TakeDamage returns true, the killed count of statistics
	/// entry 1 goes up.
	/// </summary>
	public void decreaseResources(float minusResources) {
		float usedMinusResources = Time.deltaTime * minusResources;
		if(GameGlobalVariables.LevelStats.TakeDamage(usedMinusResources, false, false, false)) {		
			JSCallControl.statistics.enemiesStatistic[1].killed += 1;
		}
	}
	public void switchCursorTexture(bool isHandTexture, Vector3 pFixedPosition) {
    }
	
	public void setFireOrWindTarget(GameObject pGameObject) {
		fireOrWindTarget = pGameObject;
	}
	
	/// <summary>
	/// Switching level updates both stored positions, then builds a new PathFinder for that level,
	/// then sets the colliders. InitPathFinder needs _currentGroundLevel to already be set.
	/// </summary>
	public void setGroundLevel(int pYLevel) {
		playerPosition[2] = pYLevel;
		playerTarget[2] = pYLevel;	
		_currentGroundLevel = _levelGridControl.getGroundLevel(pYLevel);
		InitPathFinder();
		turnOnColliderOnLevel(pYLevel);
	}
	
	/// <summary>
	/// Records the camera-root-to-feet offset used by updateHitPoint. updatePlayer calls it again
	/// after the camera's look-at is updated.
	/// </summary>
	public void SetDefaultVecFromCamToPlayer() {
		Vector3 playerToAttackPosV3 = new Vector3(
			((Component) player).transform.position.x,
    		((Component) player).transform.position.y - GamePlay.DEFAULT_HALF_OBJECTS_SIZE,
    		((Component) player).transform.position.z
    	);
		_beginVecFromCamToPlayer = playerToAttackPosV3 - CameraSelection.getMainCameraRoot().position;
	}

	/// <summary>
	/// Any previous PathFinder has its listeners removed and is cleaned before being replaced, so
	/// it can no longer call into this class. The new one uses the fixed run speed, a minimum path
	/// length of 0.6, and its own listeners.
	/// </summary>
	void InitPathFinder() {
		if(_myPathFinder != null) {
			UnregisterPathFinderListeners();
			_myPathFinder.Clean();
			_myPathFinder = null;
		}
		
		_myPathFinder = new PathFinder(player.gameObject, _myID, _currentGroundLevel);
		_myPathFinder.SetDebugMode(true);
		_myPathFinder.OverrideGameObjectSpeed(GamePlay.Player.RUN_SPEED);
		_myPathFinder.SetMinimalPathLength(.6f);
		RegisterPathFinderListeners();
	}
	
	/// <summary>
	/// Copies the child level named "0" once for each extra level. Copy i is placed 5 units above
	/// the one below it, named with its index, and gets its collider turned off. Asking for 1 or
	/// fewer levels creates nothing.
	/// </summary>
	public void initGrid(int pAmountOfLevels) {
		GameObject templateLevelGO = transform.Find("0").gameObject;
		GameObject levelInstance = null;
		
		Vector3 builderPos = templateLevelGO.transform.position;
		Quaternion builderRot = templateLevelGO.transform.rotation;
		float defaultLevelYPos = builderPos.y;
		
		for(int i=1; i < pAmountOfLevels; i++) {
			builderPos.y = defaultLevelYPos + i * 5;
			levelInstance = (GameObject)
                GameObjectFactory.InstantiateWithDebug(
                    templateLevelGO, 
                    builderPos, 
                    builderRot
                );
			levelInstance.name = i.ToString();
			levelInstance.transform.parent = transform;
			levelInstance.collider.enabled = false;
		}
	}

	/// <summary>
	/// Turns on the collider of the given level and turns off the colliders of the levels above it,
	/// found by name until a number is missing. Levels below are not changed. Example: with levels
	/// 0 to 3 and pYLevel 1, level 1 is on, 2 and 3 are off, and 0 stays as it was.
	/// </summary>
	public void turnOnColliderOnLevel(int pYLevel=-1) {
		if(_currentGroundLevel == null) {
            return;
        }
		// A negative argument, the default, means the current ground level.
		if(pYLevel < 0) {
			pYLevel = _currentGroundLevel.getLevel();
		}
		if(transform.Find(pYLevel.ToString()) == null) {
			return;
		}
		GameObject level = transform.Find(pYLevel.ToString()).gameObject;
		level.collider.enabled = true;
		pYLevel ++;
		while (transform.Find(pYLevel.ToString()) != null) {
			transform.Find(pYLevel.ToString()).gameObject.collider.enabled = false;
			pYLevel ++;
		}
	}
	
	/// <summary>
	/// Sets only the stored hit point. Grid positions and the path are not changed.
	/// </summary>
	public void resetGridControl(Vector3 newPosition) {
		lastHitPoint = newPosition;
	}
	
	public void invokeMircoMove() {
		isRunning = true;
	}
	
	/// <summary>
	/// Only turning the freeze on has an effect. Passing false leaves the flag as it is, and
	/// fixedPosition is not read.
	/// </summary>
	public void actionOnFreezeMousePosition(
		bool isOn, 
		Vector3 fixedPosition) 
	{
		if(isOn) {
			GameGlobalVariables.FREEZED_MOUSE_CURSOR = true;
		}
	}
	
	/// <summary>
	/// Walks the player to the NPC's rounded tile with the last node omitted, so the player stops
	/// next to the NPC. A positive sound plays before the drag-mode check, and the target tile is
	/// recorded, even if no movement starts.
	/// </summary>
	public bool updatePositionToNpc() {
		if(npcUnderMouse == null) {
			return false;
		}
		
		if(!GameGlobalVariables.MAY_PLAY) {
			return false;
		}
		
		bool isNewPositionOk = true;
		int[] positions = new int[2] {
			Mathf.RoundToInt(npcUnderMouse.transform.position.x),
			Mathf.RoundToInt(npcUnderMouse.transform.position.z)
		};
		
		soundControl.playSoundIncludingDelay(
			SoundParams.getDefaultWithSoundType("PlayerPositive"),
            GameGlobalVariables.Sounds.Random.CHANCE
		);

        playerTarget[0] = positions[0];
        playerTarget[1] = positions[1];
        playerTarget[2] = playerPosition[2];

		if(GameGlobalVariables.IS_IN_DRAG_MODE) {
            return false;		
		}

		Float2 movePosition = new Float2(
			playerTarget[0], 
			playerTarget[1]
		);
		if(isNewPositionOk && !StartMovingToPosition(
			movePosition: movePosition,
			useAStar: true,
			aStarRate: _PLAYER_ASTAR_RATE,
			omitLastNode: true,
			stopShootingAnim: true
		)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns false without moving when the animation control rejects the move, when the
	/// back-and-forth guard has blocked moves, or when the player is caught in a web. Otherwise it
	/// returns the PathFinder's own result. aStarRate is not passed through; the class constant is
	/// used instead.
	/// </summary>
	bool StartMovingToPosition
	(
		Float2 movePosition,
		bool useAStar,
		float aStarRate,
		bool omitLastNode,
		bool stopShootingAnim
	) 
	{
		bool succeedRun = _playerAnimationControl.ValidateMovePossibility()
			? _blockNextMove
				? false
				: GameGlobalVariables.PLAYER_IS_IN_WEB_MODE
					? false 
					: _myPathFinder.MoveToPosition(
						movePosition,
						useAStar, 
						_PLAYER_ASTAR_RATE, 
						omitLastNode,
						true,
						null
					)
			: false;
	
		return succeedRun;	
	}
	
	/// <summary>
	/// Detects the player being sent back and forth by a click the path finder cannot reach
	/// cleanly. Only the succeeded-A* state and the available-at-begin-on-cutting-path state are
	/// counted, and only while the pointer has not moved. A counted event needs the direction to
	/// the move point to differ from the previous counted direction by more than 120 degrees (dot
	/// below -0.5). Two counted events block the next move.
	/// </summary>
	private void OnMoveTypeState(CustomEvent e) {
		Dictionary<string, object> dict = (Dictionary<string, object>)e.getDataAt(0);
        PathFinder.MoveStateLog moveType = (PathFinder.MoveStateLog) (int) dict["moveType"];
        Float2 movePoint = (Float2) dict["movePoint"];
        
        bool _isMoveTypeValidToModify = false;
        bool _hasMoveVecRelation = false;
        bool _processMoveTypeModification = true;

        // The first event after a pointer change has nothing to compare with. It skips the
        // state-alternation test and is treated as fully opposed (dot -1), so it is always
        // counted.
        if(_countMoveTypeChange == 0) {
            _processMoveTypeModification = false;
        }
        else {
            _hasMoveVecRelation = true;
        }

        // After the first count, the two watched states must alternate. For example, A* followed
        // by cutting-path counts, but A* followed by A* returns without counting.
        if(moveType == PathFinder.MoveStateLog.MOVE_SUCCEED_ASTAR && !_hasMousePositionChangedSinceLastUpdate) {
            if(_processMoveTypeModification && _lastCachedMoveState != PathFinder.MoveStateLog.MOVE_AVAILABLE_AT_BEGIN_ON_CUTTING_PATH) {
                return;
            }

            _isMoveTypeValidToModify = true;
        }
        else if (moveType == PathFinder.MoveStateLog.MOVE_AVAILABLE_AT_BEGIN_ON_CUTTING_PATH && !_hasMousePositionChangedSinceLastUpdate) {
            if(_processMoveTypeModification && _lastCachedMoveState != PathFinder.MoveStateLog.MOVE_SUCCEED_ASTAR) {
                return;
            }

            _isMoveTypeValidToModify = true;
        }

        if(_isMoveTypeValidToModify) {
            Vector2 moveDir = new Vector2(movePoint.x, movePoint.y) - new Vector2(player.transform.position.x, player.transform.position.z);
            moveDir.Normalize();
            float dotVal;

            if(_hasMoveVecRelation) {
                dotVal = Vector2.Dot(_prevMoveDir, moveDir);
            }
            else {
                dotVal = -1;
            }

            // Example: a previous direction of (1, 0) and a new one of (-1, 0) give -1, which is
            // counted. A new direction of (0, 1) gives 0, which is ignored.
            if(dotVal >= -0.5f) {
                return;
            }
            
            _prevMoveDir = moveDir;

            _lastCachedMoveState = moveType;

            // The counter is reset only by pointer motion or a new press in updateMovement.
            _countMoveTypeChange += 1;
            if(_countMoveTypeChange >= 2) {
                _blockNextMove = true;
                GFTools.FDebugLog("BLOCKED NEXT MOVE DUE TO TO CLICKING ON BLACKSPOT, MOVE MOUSE OR CLICK AGAIN");
            }
        }
	}
	
	/// <summary>
	/// Does nothing until the prepare popup has passed. After that it clears the run flag directly
	/// rather than through the setter, ends the run animation, marks the player as centred on the
	/// tile, and stops any PathFinder movement.
	/// </summary>
	private void resetAllMovement() {
		if(!GameGlobalVariables.AFTER_PREPARE_POPUP) {
			return;
		}
		_isRunning = false;
		_playerAnimationControl.FinishedRunning();
		GameGlobalVariables.PLAYER_IS_ON_TILE_CENTER = true;
		if(_myPathFinder != null) {
			_myPathFinder.StopMovement();	
		}
	}
	
	/// <summary>
	/// Tiles outside the level are ignored. In drag mode the no-sign icon is always shown.
	/// Otherwise grid values 0, 9 and 11 show the walk icon and every other value shows the no-sign
	/// icon. The icon height follows the level's 5-unit spacing.
	/// </summary>
	private void updateContextIcon(int x, int y) {
        if(!_levelGridControl.isTileInsideLevel(x, y)) {
            return;
        }
        
		if(GameGlobalVariables.IS_IN_DRAG_MODE) {
			_contextGridIconControl.setTexture("nosign", GameGlobalVariables.Colors.GRID_LIGHT_NO_SIGN, -0.09f + _currentGroundLevel.getLevel() * 5);
			return;
		}
		int gridValue = _currentGroundLevel.getLevelGridValueAtPosition(x, y);
		switch (gridValue) {
			case 11:
			case 0: 
				_contextGridIconControl.setTexture("walk", GameGlobalVariables.Colors.GRID_LIGHT_WALK, -0.09f + _currentGroundLevel.getLevel() * 5);
				break;
			case 9: 
				_contextGridIconControl.setTexture("walk", GameGlobalVariables.Colors.GRID_LIGHT_WALK, -0.09f + _currentGroundLevel.getLevel() * 5);
				break;
			default:
				_contextGridIconControl.setTexture("nosign", GameGlobalVariables.Colors.GRID_LIGHT_NO_SIGN, -0.09f + _currentGroundLevel.getLevel() * 5);
				break;
		}
	}

	/// <summary>
	/// Must stay in step with UnregisterPathFinderListeners so that replacing or destroying the
	/// PathFinder removes every handler added here.
	/// </summary>
	void RegisterPathFinderListeners() {
		_myPathFinder.addEventListener(PathFinder.PF_MOVE_COMPLETE_EVENT, OnMoveComplete);
		_myPathFinder.addEventListener(PathFinder.PF_STOP_EVENT, OnMoveStop);
		_myPathFinder.addEventListener(PathFinder.PF_MOVE_START_EVENT, OnMoveStart);
		_myPathFinder.addEventListener(PathFinder.PF_MOVE_STEP_EVENT, OnMoveStep);
		_myPathFinder.addEventListener(PathFinder.PF_CHANGE_TILE_EVENT, OnChangeTile);
        _myPathFinder.addEventListener(PathFinder.PF_MOVE_TYPE_EVENT, OnMoveTypeState);
	}

	void UnregisterPathFinderListeners() {
		_myPathFinder.removeEventListener(PathFinder.PF_MOVE_COMPLETE_EVENT, OnMoveComplete);
		_myPathFinder.removeEventListener(PathFinder.PF_STOP_EVENT, OnMoveStop);
		_myPathFinder.removeEventListener(PathFinder.PF_MOVE_START_EVENT, OnMoveStart);		
		_myPathFinder.removeEventListener(PathFinder.PF_MOVE_STEP_EVENT, OnMoveStep);
		_myPathFinder.removeEventListener(PathFinder.PF_CHANGE_TILE_EVENT, OnChangeTile);
        _myPathFinder.removeEventListener(PathFinder.PF_MOVE_TYPE_EVENT, OnMoveTypeState);	
	}

	public const string START_RUNNING = "start_running_event";
	public const string STOP_RUNNING = "stop_running_event";

	/// <summary>
	/// On arrival, a pending NPC is told to start running, the player is marked as centred on the
	/// tile, the run and its animation end, the current target is cleared, and STOP_RUNNING is sent
	/// to listeners.
	/// </summary>
	void OnMoveComplete(CustomEvent e) {
		if(npcUnderMouse != null) {
			checkAndUpdatePosToNpc(npcUnderMouse);
		}
        confirmThatIsOnTileCenter(true);

		isRunning = false;
		_playerAnimationControl.FinishedRunning();
		if(target != null) {
			target = null;
		}
		dispatchEvent(GridControl.STOP_RUNNING);
	}

	/// <summary>
	/// Unlike completion, a stop does not trigger NPC interaction or clear the target.
	/// </summary>
	void OnMoveStop(CustomEvent e) {
		confirmThatIsOnTileCenter(true);
		isRunning = false;
		dispatchEvent(GridControl.STOP_RUNNING);
	}

	/// <summary>
	/// Marks the player as off the tile centre and running, and starts the run animation before
	/// sending START_RUNNING.
	/// </summary>
	void OnMoveStart(CustomEvent e) {	
		confirmThatIsOnTileCenter(false);
		isRunning = true;
		_playerAnimationControl.StartedRunning();
		dispatchEvent(GridControl.START_RUNNING);
	}

	/// <summary>
	/// The first data item is the step direction. Only its x and z are used to turn the player. A
	/// web trap that starts mid-path stops the run at the next step.
	/// </summary>
	void OnMoveStep(CustomEvent e) {
		Vector3 moveDir = (Vector3) e.getData()[0];

		_playerAnimationControl.AssignNewRotationParamsWhenMoving(new Float2(moveDir.x, moveDir.z));

		if(GameGlobalVariables.PLAYER_IS_IN_WEB_MODE) {
			isRunning = false;
		}
	}
	
	/// <summary>
	/// playerPosition follows the PathFinder's tile changes. Tile triggers are checked before the
	/// event is sent on to this object's own listeners.
	/// </summary>
	void OnChangeTile(CustomEvent e) {
		Int2 gridPos = (Int2) e.getData()[0];
		playerPosition[0] = gridPos.x;
		playerPosition[1] = gridPos.y;
        _triggerController.checkTriggerArea(playerPosition[0], playerPosition[1], playerPosition[2]);
		dispatchEvent(PathFinder.PF_CHANGE_TILE_EVENT);
	}
	
	public void ResumeMoving() {
		_myPathFinder.ResumeMovement();
	}
	
	public void PauseMoving() {
		_myPathFinder.PauseMovement();
	}

	/// <summary>
	/// Rounds the player transform's x and z to tile indices. The level index is left unchanged.
	/// </summary>
	private void _updateMyGridPosition() {
		playerPosition[0] = MathTools.getRoundedInt(player.position.x);
		playerPosition[1] = MathTools.getRoundedInt(player.position.z);
	}
	
	/// <summary>
	/// Replaces the player transform and the animation control, then points the camera at the new
	/// player before recording the camera offset, so the offset is measured from the updated
	/// camera.
	/// </summary>
	public void updatePlayer(Transform playerValue) {
		player = playerValue;
		_playerAnimationControl = PlayerAnimationControl.getInstance();
		
		CameraMovement.getInstance().updateCameraLookAt();
		SetDefaultVecFromCamToPlayer();
	}

	public void increaseCountTimeToUpdateRun(float timeToAdd) {
		_countTimeToUpdateRun += timeToAdd;
	}
	
    /// <summary>
    /// Runs after the base pause handling. Any pending web-icon timer is destroyed first, so
    /// repeated toggles never leave two timers running. Pausing hides the web cooldown and pauses
    /// the path. Resuming shows the web cooldown again after 0.2 s and resumes the path. Both cases
    /// end any freezing mode.
    /// </summary>
    protected override void handlePause(CustomEvent e) {
		base.handlePause(e);
        // Before setGroundLevel there is no PathFinder, so everything after the base handler is
        // skipped, closing the freezing mode included.
        if(_myPathFinder == null) {
            return;
        }
        
        if(_webTimer != null) {
            FTimer.destroyTimer(ref _webTimer);
        }
        
		if(isPaused) {
            CooldownIconAnimator.getInstance().showWebCooldownOnPause(false);
            _myPathFinder.PauseMovement();
		}
		else {
            // The timer gets a getter and setter for _webTimer, so it can read and assign the
            // field itself.
            Pointer<FTimer> pointer = new Pointer<FTimer>(
                () => _webTimer,
                x => _webTimer = x
            );

            _webTimer = FTimer.createTimer(
                0.2f,
                pointer,
                false,
                -1f,
                null,
                false
            );

            _webTimer.addEventListener("e_timer_complete", showWeb);
            
			_myPathFinder.ResumeMovement();
		}
		
		closeFreezingMode(true);
	}

    private void showWeb(CustomEvent e) {
        CooldownIconAnimator.getInstance().showWebCooldownOnPause(true);
    }

    public void changeCursorColor(bool isRed) {
       if(GameGlobalVariables.FREEZED_MOUSE_CURSOR) {
            return;
        }
    }

    /// <summary>
    /// soundControl is nulled before UpdatePlayerSoundControll(-1) runs, so it is not cleaned
    /// twice, and the audible object is given a null control. PathFinder listeners are removed, but
    /// the PathFinder itself is not cleaned here.
    /// </summary>
    void OnDestroy() {
        if (soundControl != null) {
            soundControl.Clean();
        }

        soundControl = null;

        if(ambientSoundObjectAlt != null) {
            ambientSoundObjectAlt.Clean();
        }
        ambientSoundObjectAlt = null;

	    if(playerUnisexSoundControl != null) {
            playerUnisexSoundControl.Clean();
        }

		playerUnisexSoundControl = null;
	    _contextPausingManager.removeEventListener("pause_event", handlePause);
	    UpdatePlayerSoundControll(-1);

	    if (_myPathFinder != null) {
	        UnregisterPathFinderListeners();
	    }

	} 

    /// <summary>
    /// Seconds left until the next refill step of the web escape counter. Both resetWebCounter and
    /// each completed step set it back to 1.
    /// </summary>
    float _netTimeToAddNextValue = 1f;
}
