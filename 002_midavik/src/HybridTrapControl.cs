/*
 * A mine enemy that, once started, either detonates at once if the player is already next to it or
 * waits briefly and then chases the player every frame through a PathFinder. Pathfinder events
 * drive the walk animation and crawl sound, and trigger detonation when a move ends beside the
 * player. If a move request fails, a two-second helper timer forces detonation. kill stops
 * everything and, after a randomized delay, destroyObject spawns effects, drains player resources
 * in range, unregisters, and removes the object after DESTROY_DURATION. Pause state flows through
 * handlePause to the pathfinder, animation, sound and helper timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class HybridTrapControl : GameElement {
    #region CONSTANTS
    /// <summary>
    /// Seconds between the explosion effects in destroyObject and the call to removeSelf.
    /// </summary>
    private const float DESTROY_DURATION = 1; 

    private const string INIT_ANIMATION = "hybrid_trap_mine_activation_slower";
    private const string WALK_ANIMATION = "hybrid_trap_mine_walk01";
    private const string DEATH_ANIMATION = "hybrid_trap_mine_death";
    private const string IDLE_ANIMATION = "hybrid_trap_mine_idle";

    /// <summary>
    /// Used when initStart finds the player already adjacent; kill randomizes it, so 1.2 becomes a
    /// delay between 0.6 and 1.2 seconds.
    /// </summary>
    private const float _DELAY_BEFORE_BUGMINE_EXPLODE_ON_START = 1.2f;
    /// <summary>
    /// Update does not start chasing until this many seconds have passed since
    /// timeStampBeforeWalking.
    /// </summary>
    private const float _DELAY_BEFORE_BUGMINE_START_CHASING = 0.7f;
    /// <summary>
    /// Used both when a finished move ends beside the player and when the helper timer fires.
    /// </summary>
    private const float _DELAY_BEFORE_BUGMINE_EXPLODE_ON_CHASE = 1.2f; 
    #endregion

    public GroundLevel groundLevel;
    
    ISoundControl _soundControl;
    GameObject _player;
    Animation _myAnimation;
    IPathFinder _pathFinder;
    Vector3 _properLookAtPosition;
    /// <summary>
    /// Set by detonate; once true, Update stops calling chasePlayer.
    /// </summary>
    public bool _iAmAboutToExplode = false;
    /// <summary>
    /// Only decreaseHealth clears this, when damage fills health; while true, kill skips the
    /// enemies counter, destroyObject adds no score, and no loot drops.
    /// </summary>
    bool _itWasKamikazeAccident = true; /// dangerous. it will be permanently true if there is no chase in good game scenarion
    protected Vector3 _toLookAtVector3 = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Makes addElectricityDependsOnRobotType add score at most once per life; resetState clears
    /// it.
    /// </summary>
    bool scoreAdded = false;
    
    /// <summary>
    /// Set by resetPathFinder; decreaseHealth ignores every hit until then.
    /// </summary>
    bool _initialized = false;
    /// <summary>
    /// True while walking, so handlePause knows to stop or restart the looping crawl sound.
    /// </summary>
    bool _walkSoundShouldBePlayed = false;

    /// <summary>
    /// Maps child instance IDs to their shared materials; filled in kill for pooled objects and
    /// reapplied by initStart on reuse.
    /// </summary>
    Dictionary<int, Material> _copiedMaterialPerInstID;

    /// <summary>
    /// Raw Time.time at which the chase countdown starts.
    /// </summary>
    float _timeStampBeforeWalking;

    /// <summary>
    /// Created only when a move request fails, and cancelled as soon as a move starts.
    /// </summary>
    protected FTimer _destroyHelperTimer;
    /// <summary>
    /// Gives the helper timer the pause state, through the event handlePause sends.
    /// </summary>
    protected EventDispatcher _eventDispatcherForDestroyHelper;

    #region Accessors
    /// <summary>
    /// Shifts the stamp by _timeElapsedOnPauseAlready; with a stamp of 10 and a value of 5, chasing
    /// begins once Time.time reaches 15.7 instead of 10.7.
    /// </summary>
    public float timeStampBeforeWalking { get { return _timeStampBeforeWalking + _timeElapsedOnPauseAlready; } }
    #endregion

    /// <summary>
    /// Runs once per object, before pooling reuse: caches the Animation on the "robot" child,
    /// rewinds the activation clip, and builds the interactive binder, sound control and player
    /// reference.
    /// </summary>
    void Awake() {
        _myAnimation = transform.Find("robot").animation;        
        _myAnimation[INIT_ANIMATION].normalizedTime = 0;


        // Once pooled, seems we need this data every time the Object is used...FGUI Stats Start
    	JSCallControl.statistics.enemiesStatistic[4].present += 1;
				
		// The same ID is passed to the PathFinder in resetPathFinder and used below to derive the
		// object type.
		myID = 7777;
    
        initBase(true, false, false);
        // END OF HAZE CODE

        IInteractiveObject interactiveObjectWithBinder = null;

		int pObjectType = PropertiesController.determineTypeOfObject(myID);
		interactiveObjectWithBinder = new InteractiveEnemy( myID,
									                        pObjectType,
									                        1,
									                        this.gameObject,
									                        false,
									                        true);

		// Later read for getLevel and unRegister, so it must be set before initStart and
		// destroyObject run.
		_mbInteractiveObject.interactiveObject = interactiveObjectWithBinder;

        _soundControl = new BaseSoundControl(this.gameObject, SoundNames.HYBRID_TRAP_DICT, "Sounds/MineBot/", true);
        _player = Main.GetPlayer();
    }

    void Start() {
        // Pooled objects skip initialisation here; initStart has to be called on them from
        // elsewhere.
        if (isPooled()) {
            return; // hey, I can't. so, I must say "bye bye"
        } else {
            initStart();
        }
    }

    /// <summary>
    /// Replaces any existing pathfinder, detaching the old listeners first so its events no longer
    /// reach this object. Relies on _mbInteractiveObject already being set; otherwise it logs and
    /// returns with _initialized unchanged.
    /// </summary>
    void resetPathFinder() {
        if (_mbInteractiveObject == null) {
            Debug.Log("_mbInteractiveObject: " + _mbInteractiveObject);
            return;
        }
        if (_pathFinder != null) {
            detachListeners();
        }
        
        // Code dpends of object`s level. So, we must to use Global pass
        int pLevel = (int)(transform.position.y / 5f);
        // pLevel divides the height by 5 and truncates, so y = 12 gives level 2; the pathfinder
        // walks that level's ground grid.
        _pathFinder = new PathFinder(this.gameObject,
									 7777,
									 LevelGridControl.getInstance().getGroundLevel(pLevel));
        
        _pathFinder.OverrideGameObjectSpeed(GamePlay.Enemy.HybridTrap.RUN_SPEED);

        // Taken from the interactive object's own level, which need not match pLevel computed from
        // height.
        groundLevel = LevelGridControl.getInstance().getGroundLevel(_mbInteractiveObject.getLevel());
        
		// Restarts the chase delay for this life.
		_timeStampBeforeWalking = Time.time;
		attachListeners();

		// From here on, damage counts and the object counts as alive again.
		_initialized = true;
        killed = false;
    }
    
    /// <summary>
    /// Order matters: the pathfinder and listeners come first, then materials, sound and
    /// references, then the adjacency test that decides between detonating now and starting the
    /// chase countdown.
    /// </summary>
    public override void initStart() {
        resetPathFinder();
        _eventDispatcherForDestroyHelper = new EventDispatcher();

        // Restores the materials captured at the previous kill of this pooled instance.
        if (isPooled() && _copiedMaterialPerInstID != null) {
            assignMaterials();
        }

        _mbInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();
        _soundControl.playSound("MineBotShowUp");

        maxHealth = GamePlay.Enemy.HybridTrap.HEALTH;
        scoreForThisElement = GamePlay.Enemy.HybridTrap.SCORE;
        _main = Main.getInstance();
        _gridControl = GridControl.getInstance();
        _playerBulletMaker = BulletMaker.getInstance(); 
        // Faces the player before the activation animation plays.
        _myTransform.LookAt(_player.transform);

        SetColliderSettings();
        // Either check is enough to make the mine explode on spawn instead of walking.
        if (isPlayerNextToMeAccordingToDistance() || isPlayerNextToMeAccordingToRegistratedObjects()) {
            detonate(_DELAY_BEFORE_BUGMINE_EXPLODE_ON_START);
        } else {
            _timeStampBeforeWalking = Time.time;
        }

        if (_myAnimation != null) {
            playAnimation(INIT_ANIMATION, 1f, 0.5f, false, true);
        }
    }

    /// <summary>
    /// Builds a new dictionary on each call, so repeated pool cycles never hit duplicate keys in
    /// Add. Children with no renderer or no shared material are skipped.
    /// </summary>
    void copyMaterials() {
        _copiedMaterialPerInstID = new Dictionary<int, Material>();
        Transform[] allSubobjectsCurrentlyAvailable = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform subObj in allSubobjectsCurrentlyAvailable) {
            if (subObj.renderer != null && subObj.renderer.sharedMaterial != null) {
                _copiedMaterialPerInstID.Add(subObj.gameObject.GetInstanceID(), subObj.renderer.sharedMaterial);
            }
        }
    }

    /// <summary>
    /// Children with no entry in the map keep whatever material they currently have.
    /// </summary>
    void assignMaterials() {
        Transform[] allSubobjectsCurrentlyAvailable = gameObject.GetComponentsInChildren<Transform>();
        Material materialReference;

        foreach (Transform subObj in allSubobjectsCurrentlyAvailable) {
            if (subObj.renderer != null && _copiedMaterialPerInstID.TryGetValue(subObj.gameObject.GetInstanceID(), out materialReference)) {
                subObj.renderer.sharedMaterial = materialReference;
            }
        }
    }

    /// <summary>
    /// Uses a 1.41 unit limit, inclusive: an offset of (1,0,0) counts, while (1,0,1) gives about
    /// 1.414 and does not.
    /// </summary>
    bool isPlayerNextToMeAccordingToDistance() {
        float distance = Vector3.Distance(_myTransform.position, _player.transform.position);

        if (distance <= 1.41f) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Rounds x and z to the nearest tile and searches radius 1 on this object's level; any
    /// InteractivePlayer found returns true.
    /// </summary>
    bool isPlayerNextToMeAccordingToRegistratedObjects() {
        List<IInteractiveObject> objectsAround = GFTools.findIInteractiveObjectsAround(new Int3(Mathf.RoundToInt(_myTransform.position.x), Mathf.RoundToInt(_myTransform.position.z), _mbInteractiveObject.getLevel()), 1);

        foreach (IInteractiveObject object_around in objectsAround) {
            if (object_around is InteractivePlayer) {
                return true;
            }
        }
        return false;
    }

    // Reset state
    public override void resetState() {
        base.resetState();
        gameObject.GetComponent<Collider>().enabled = true;
        killed = false;
        _iAmAboutToExplode = false;
        scoreAdded = false;
        _itWasKamikazeAccident = true;
        resetPathFinder();
    }

    #region pathfinder listeners attaching/detaching
    /// <summary>
    /// The pause listener is added even without a pathfinder; the movement listeners need one.
    /// </summary>
    public void attachListeners() {
        ContextPausingManager cpm = ContextPausingManager.getInstance();

        cpm.addEventListener("pause_event", handlePause);

        if (cpm.isPause) { // incase robot occurs when the pause is active
            handlePause(cpm.GetPauseEvent());
        }
        if (_pathFinder == null) return;

        // These three handlers drive detonation on arrival, the walk start, and the facing
        // direction.
        _pathFinder.addEventListener(PathFinder.PF_MOVE_COMPLETE_EVENT, onPathFinderComplete);
        _pathFinder.addEventListener(PathFinder.PF_MOVE_START_EVENT, onPathFinderStart);
        _pathFinder.addEventListener(PathFinder.PF_MOVE_STEP_EVENT, handleRotationOnMoveStepEvent);
    }

    void detachListeners() {
        ContextPausingManager cpm = ContextPausingManager.getInstance();

        cpm.removeEventListener("pause_event", handlePause);

        if (_pathFinder == null)
            return;
        _pathFinder.removeEventListeners();
    }
    #endregion

    /// <summary>
    /// Does nothing for inactive objects or those without an Animation; otherwise it forwards the
    /// pause flag to the helper timer, then freezes or resumes movement, animation and crawl sound
    /// together.
    /// </summary>
    protected override void handlePause(CustomEvent e) {
        base.handlePause(e);
        if (gameObject.activeSelf == false) return;
        if (_myAnimation == null) return;

        if (_eventDispatcherForDestroyHelper != null) {
            CustomEvent ce = new CustomEvent("e_ext_pause");
            ce.addData(isPaused);
            _eventDispatcherForDestroyHelper.dispatchEvent(ce);
        }

        if (isPaused) {
            if (_pathFinder != null)
                _pathFinder.PauseMovement();
            _myAnimation.enabled = false;
            if (_walkSoundShouldBePlayed == true) {
                _soundControl.stopSound("MineBotCrawl");
            }
        } else {
            if (_pathFinder != null)
                _pathFinder.ResumeMovement();
            _myAnimation.enabled = true;
            if (_walkSoundShouldBePlayed == true) {
                _soundControl.playSound("MineBotCrawl", 0, true);
            }
        }
    }

    /// <summary>
    /// Keeps the next path point at this object's own height, so the LookAt in chasePlayer turns
    /// only around the vertical axis.
    /// </summary>
    void handleRotationOnMoveStepEvent(CustomEvent e) {
        Vector3 currentPathPoint = (Vector3)e.getDataAt(0);
        currentPathPoint.y = transform.position.y;
        _properLookAtPosition = currentPathPoint;
    }

    /// <summary>
    /// A finished move that does not end next to the player causes no explosion; Update just keeps
    /// requesting new moves.
    /// </summary>
    void onPathFinderComplete(CustomEvent e) {
        if (killed) {
            return;
        }
        if (isPlayerNextToMeAccordingToRegistratedObjects() == false && isPlayerNextToMeAccordingToDistance() == false) {
            return;
        }
        detonate(_DELAY_BEFORE_BUGMINE_EXPLODE_ON_CHASE);
    }

    /// <summary>
    /// Guarded so at most one helper timer exists; it fires after 2 seconds unless a move starts
    /// first.
    /// </summary>
    void initDestroyHelperTimer() {
        if (_destroyHelperTimer != null) {
            return;
        }
        _destroyHelperTimer = FTimer.createTimer(2f, new Pointer<FTimer>(() => _destroyHelperTimer, instance => _destroyHelperTimer = instance));
        _destroyHelperTimer.addEventListener("e_timer_complete", onDestroyHelperTimeComplete);
        _destroyHelperTimer.initPauseListener(_eventDispatcherForDestroyHelper);
    }

    void destroyDestroyHelperTimer() {
        if (_destroyHelperTimer != null) {
            FTimer.destroyTimer(ref _destroyHelperTimer);
        }
    }

    /// <summary>
    /// Fires after repeated failed moves and explodes the mine even if the player is not adjacent.
    /// </summary>
    void onDestroyHelperTimeComplete(CustomEvent e) {
        if (killed) {
            return;
        }
        detonate(_DELAY_BEFORE_BUGMINE_EXPLODE_ON_CHASE);
    }

    /// <summary>
    /// Plays the activation clip backwards, since playAnimation starts a negative-speed clip at its
    /// end, then silences the crawl and hands off to kill.
    /// </summary>
    void detonate(float pKillDelay) {
        playAnimation(INIT_ANIMATION, -1f, 0.2f, false, true);

        _soundControl.stopSound("MineBotCrawl");
        _soundControl.playSound("MineBotActivate");
        _walkSoundShouldBePlayed = false;

        // For the stats
        _iAmAboutToExplode = true;
        _itWasKamikazeAccident = true;

        kill(pKillDelay);
    }
    
    /// <summary>
    /// A move that starts cancels the helper timer. The crawl sound starts only when not paused,
    /// but the flag is still set, so resuming starts it.
    /// </summary>
    void onPathFinderStart(CustomEvent e) {
        playAnimation(WALK_ANIMATION, 1f, 0.2f, true, false);
        _walkSoundShouldBePlayed = true;
        destroyDestroyHelperTimer();
        if (!isPaused) {
            _soundControl.playSound("MineBotCrawl", 0, true);
        }
    }

    /// <summary>
    /// Guards run in order: paused, about to explode, no pathfinder, killed, then the start delay.
    /// </summary>
    void Update() {
        if (isPaused) {
            return;
        }
        if (_iAmAboutToExplode) {
            return;
        }
        if (_pathFinder == null) {
            return;
        }

        if (killed) {
            return;
        }

        if (Time.time - timeStampBeforeWalking < _DELAY_BEFORE_BUGMINE_START_CHASING) {
            return;
        }

        chasePlayer();
    }
    /// <summary>
    /// A failed move request starts the helper timer; a successful one turns the mine toward the
    /// last path step.
    /// </summary>
    void chasePlayer() {
        if (!_pathFinder.MoveToPosition(new Float2(_player.transform.position), true, 0.1f, true, true)) {
            initDestroyHelperTimer();
            return;
        }
        transform.LookAt(_properLookAtPosition);
    }

    /// <summary>
    /// Resizes a root sphere collider to the configured radius and sets its centre height to 0,
    /// then disables every child collider named "solidMesh".
    /// </summary>
    protected virtual void SetColliderSettings() {
        if (gameObject.collider is SphereCollider) {
            SphereCollider theCollider = gameObject.collider as SphereCollider;

            theCollider.radius = GamePlay.Enemy.ROBOT_HYBRID_TRAP_CONTROL_SPHERE_COLLIDER_RADIUS;
            theCollider.center = new Vector3(theCollider.center.x, 0f, theCollider.center.z);
        }
        Collider[] childColliders = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider childCollider in childColliders) {
            if(childCollider.gameObject.name.Equals("solidMesh")) {
                childCollider.enabled = false;
            }
        }
    }

    void addElectricityDependsOnRobotType() {
        if (scoreAdded) {
            return;
        }
        scoreAdded = true;
        cheackAndAddMuliplyedScore(0);
    }

    /// <summary>
    /// Searches this object and its descendants, returning the first with the given name, or null.
    /// </summary>
    GameObject GetChildGameObject(string withName) {
        Transform[] allChildren = this.GetComponentsInChildren<Transform>();

        foreach (Transform theChild in allChildren) {
            if (theChild.gameObject.name == withName) {
                return theChild.gameObject;
            }
        }
        return null;
    }

	/// <summary>
	/// Does nothing once killed, so destroyObject calls CrossFade directly for the death clip. Once
	/// takes precedence over isLoop, and if neither is set the clip ping-pongs.
	/// </summary>
	public void playAnimation (string animationName, float speed, float fadeSpeed, bool isLoop, bool once) {
        if (killed) return;

        if (once) {
            _myAnimation.wrapMode = WrapMode.Once;
        } else if (isLoop) {
            _myAnimation.wrapMode = WrapMode.Loop;
        } else {
            _myAnimation.wrapMode = WrapMode.PingPong;
        }

        if (speed < 0) {
            _myAnimation[animationName].normalizedTime = 1f;
        } 
		_myAnimation[animationName].speed = speed;
		_myAnimation.CrossFade (animationName, fadeSpeed);
    }

    /// <summary>
    /// Health counts up toward maxHealth, and reaching it kills the mine. A shield larger than
    /// onShieldPower absorbs the hit (shield 10, power 4 leaves 6). Otherwise the shield drops to 0
    /// and normalPower still applies (shield 10, power 15).
    /// </summary>
    public void decreaseHealth(DecreaseHealthObject decreaseHealthObject) {
        if (decreaseHealthObject.normalPower == 0f) {
            return;
        }

        if (killed) {
            return;
        }
        if (!_initialized) {
            return;
        }

        /// SHIELD LOGIC
        bool absorbed = false;
        if (shield > 0) {
            if (((shield - decreaseHealthObject.onShieldPower) <= 0)) {
                float excessDamage = shield - decreaseHealthObject.onShieldPower;
                if (excessDamage < 0) {
                    decreaseHealthObject.onShieldPower += excessDamage;
                }
                shield = 0;
            } else {
                shield -= decreaseHealthObject.onShieldPower;
                absorbed = true;
            }
        }
        if (absorbed) {
            return;
        }


        // if damage > maxHealth round it?
        if ((_health + decreaseHealthObject.normalPower) > maxHealth) {
            decreaseHealthObject.normalPower -= (((_health + decreaseHealthObject.normalPower) - maxHealth));
        }
        _health = _health + decreaseHealthObject.normalPower;

        if (_health >= maxHealth) {
            _health = maxHealth;
        }

        int newProgress = (int)_health;
        if (newProgress <= 0) {
            _health = 0;
        }

        if (_textControl != null) {
            _textControl.changeHpProgress(newProgress, (int)maxHealth, decreaseHealthObject.skillType == DecreaseHealthType.DRAIN);
        }
        
        // Death by damage counts as a real kill; if this mine was the current target, firing stops
        // and the grid waits for a mouse release.
        if (_health >= maxHealth) {
            _itWasKamikazeAccident = false;

            if (_playerBulletMaker.compareTarget(transform)) {
                _gridControl.waitForMouseUp = true;
                _playerBulletMaker.switchFire(false, false, false, true, true);
            }
            kill(decreaseHealthObject.delayIfKillAppears);
        }
    }
    
    /// <summary>
    /// Same as kill; with the default delay of 0, destruction is scheduled with no wait.
    /// </summary>
    public void killImmedietly(float delay = 0) {
        kill(delay);
    }

    /// <summary>
    /// Repeat calls return at once, so the cleanup below runs once per life.
    /// </summary>
    public void kill(float delay = 0) {
        if (killed) {
            return;
        }

        killed = true;
        destroyDestroyHelperTimer();
        _soundControl.stopSound("MineBotCrawl");
        _walkSoundShouldBePlayed = false;

        if (_pathFinder != null) {
            _pathFinder.StopMovement();
        }
        
        if (!_itWasKamikazeAccident) { // Immunity to kamikadze stats
            JSCallControl.statistics.mirrorStatistics.enemies += 1;
        }
        // Delay - it's for aiming and touching issues correct work on pc
        // delay == 0 is for the debug like `killall` commands
        if (delay == 0 && _playerBulletMaker.lightnigBolt.target == null) {
            _gridControl.closeFreezingMode(true);
        }
        // Randomizes within the upper half: 1.2 becomes a value from 0.6 to 1.2, while 0 stays 0.
        delay = (delay == 0) ? 0 : Random.Range(delay / 2, delay);
        
        // Snapshots shared materials now, before the destruction effects, so initStart can restore
        // them on reuse.
        if (isPooled()) {
            copyMaterials();
        }
        FMP_StartCoroutine(destroyObject, delay);
    }

    /// <summary>
    /// Spawns the explosion, sound and spark effects at a fixed explosion height, disables the
    /// collider, and drains player resources if within 2 tiles. Score is added only for
    /// non-kamikaze deaths.
    /// </summary>
    void destroyObject() {
        DestroyRobotMangaExplosion.createEffectAtPosition(gameObject.transform, 1f);
        
        _soundControl.playSound("RobotDeath");
        
        if (_controlText && _textControl != null) {
            _textControl.enabled = false;
        }    

        // Health is set to full, so later hits keep counting as finished.
        _health = maxHealth;

        // workaround
        iAmAimed = GameGlobalVariables.PLAYER_IS_AIMING = false;
        
        _myAnimation.CrossFade (DEATH_ANIMATION);		
        Vector3 currentPosition = new Vector3 ( transform.position.x,
                                                LevelGridControl.CURRENT_LEVEL_ADD_Y + GameGlobalVariables.ADD_Y_FOR_EXPLOSIONS - 0.1f,   // НОРМАЛЬНАЯ ВЫСОТА - 0.1
                                                transform.position.z) + ExplosiveControl.DESTROY_EXPLO_AND_SMOKE_Y_OFFSET;
        
        // Dynamic sound destroy explosive
        GameObjectFactory.getGameObject(PrefabEnum.DYNAMIC_SOUND_DESTROY_EXPLOSIVE, true, currentPosition, transform.rotation, ExplosiveControl.DESTROY_DYNAMIC_SOUND_DURATION);

        // Destroy explosive
        GameObjectFactory.getGameObject(PrefabEnum.DESTROY_EXPLO_AND_SMOKE, true, currentPosition, Quaternion.identity, ExplosiveControl.DESTROY_EXPLO_AND_SMOKE_DURATION);
        
        // Sparks effect
        GameObjectFactory.getGameObject(PrefabEnum.DESTROY_SPARKS_EFFECT, true, gameObject.transform.position, Quaternion.identity, 1.5f);

        _gridControl.tunrOnOffGridCursor(true, false);
        gameObject.GetComponent<Collider>().enabled = false;

        // The player loses resources only when within 2 tiles of the blast.
        if (GFTools.DistanceBetweenTilesIsInRange(_player.transform.position, transform.position, 2)) {
            decreaseResources(GamePlay.Enemy.HybridTrap.EXPLOSION_POWER);
        }
        
        if (GameGlobalVariables.WEAPON_MODE == WeaponModes.WIND &&_playerBulletMaker.compareTarget(_myTransform)) {
            _playerBulletMaker.switchFire(false, false, false, true, true);
        }
        _mbInteractiveObject.interactiveObject.unRegister();

        if (!_itWasKamikazeAccident) { // Immunity to kamikadze stats
            addElectricityDependsOnRobotType();
        }
        _mbInteractiveObject.interactiveObject.unRegister();

        // Destroy delay
        FTimer.createTimer(DESTROY_DURATION).addEventListener("e_timer_complete", destroyThisObjectAfterDelay);
    }
    /// <summary>
    /// Energy loot drops only for player kills with a positive drop value. The pathfinder is
    /// stopped, cleaned and cleared, and listeners detached, before removeSelf.
    /// </summary>
    void destroyThisObjectAfterDelay(CustomEvent e) {
        if (GamePlay.Enemy.HybridTrap.ENERGY_DROP > 0 && _itWasKamikazeAccident == false) {
            LootControl.getInstance().generateLootInMyPosition(transform.position, _mbInteractiveObject.getLevel(), GamePlay.Enemy.HybridTrap.ENERGY_DROP, false);
        }

        if (_pathFinder != null) {
            _pathFinder.StopMovement();
            _pathFinder.Clean();
            _pathFinder = null;
        }
        detachListeners();
        removeSelf();
    }

    /// <summary>
    /// Releases the sound control and empties the material cache.
    /// </summary>
    void OnDestroy() {
        if (_soundControl != null) {
            _soundControl.Clean();
        }
        _soundControl = null;


        if (_copiedMaterialPerInstID != null) {
            _copiedMaterialPerInstID.Clear();
        }
        _copiedMaterialPerInstID = null;
    }

    /// <summary>
    /// Does nothing under the revive cheat or while projectile logic is blocked; otherwise it
    /// records the hit and drain at statistics index 4, and bumps its killed counter when
    /// TakeDamage returns true.
    /// </summary>
    void decreaseResources(float energyDrainedValue)
    {
        if (GameGlobalVariables.Cheats.GOD_MODE_REVIVE)
        {
            return;
        }

        if (!GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED)
        {
            return;
        }
        
        //HAZE CODE
        JSCallControl.statistics.enemiesStatistic[4].hit += 1;
        JSCallControl.statistics.enemiesStatistic[4].energy_drained += energyDrainedValue;

        float accessMultiplication = energyDrainedValue;
        //END OF HAZE CODE
        
        if (GameGlobalVariables.LevelStats.TakeDamage(accessMultiplication, false))
        {
            JSCallControl.statistics.enemiesStatistic[4].killed += 1;
        }
    }
}
