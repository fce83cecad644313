/*
 * Turns player pointer input into weapon actions, starts the dodge ability from swipes, and
 * compares energy plus shield over time to detect hits. Awake builds the gesture detector, the
 * dodge ability and a WeaponSkillController bound to GridControl, and Start loads the lightning
 * materials and caches player-side helpers. On each updateShooting call, a press raycasts a target
 * and stamps the press time. A release within 0.4 s sends the special skill to the pointer
 * position, while a longer hold or crystal mode goes through onShoot to the primary skill. A dodge
 * in progress or an ongoing shot stops new input from being handled, and pause events pause or
 * resume projectiles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BulletMaker : FMonoBehaviour
{
	/// <summary>
	/// The values 1 and 2 identify which input started the mine action; buttonInitialedMineAction
	/// starts at -1, meaning neither.
	/// </summary>
	public const int INITIALED_MOUSE_BUTTON = 1;
	public const int INITIALED_SPACE_BUTTON = 2;
	public int buttonInitialedMineAction = -1;


	/// <summary>
	/// Cleared by delayLetPutMine and set back to true by its coroutine 0.25 s later.
	/// </summary>
	[HideInInspector]
	public bool letPutMine = true;
	public static bool _isWaitingForAlternativeShot = false;

	//Time how long button is pressed
	private float _mouseDownTime = 0.0f;
	/// <summary>
	/// Combined with the hold time in canShootDecideAboutDrain; onShoot sets it to false once a
	/// target has passed the null checks.
	/// </summary>
	private bool _checkDrainCondition = false;
	/// <summary>
	/// Raycast result of the last press. It is cleared when a dodge is in progress, when the target
	/// sits on layer 27, and after a shot, so a single press fires at most once.
	/// </summary>
	private Transform _target = null;

	public event System.Action onBeingHurt;
	public event System.Action onBeginDodge;
	/// <summary>
	/// Reads and writes the public field _isTargetInLoS, so both always hold the same value.
	/// </summary>
	public bool isTargetInLoS
	{
		get { return _isTargetInLoS; }
		set { _isTargetInLoS = value; }
	}
	private WeaponSkillController _weaponSkillController;
	private GestureDetector _gestureDetector;
	// max time to re-open fire action after previous was stopperd
	// left - item position, right - cooldown time
	private float[] _countCoolDownTimes;
	/// <summary>
	/// Set to true after a quick release fires the special skill, and reset on the next press.
	/// While it is true, the primary path in updateShooting returns early, so the same tap does not
	/// also fire the primary skill once the 0.4 s threshold passes.
	/// </summary>
	private bool _waitForMouseUp = false;

	#region Multiple fireballs settings
	private Particlesettings defaultBulletSettings;
	#endregion

	//Abilities section
	private List<BaseAbility> _abilities;

	/// <summary>
	/// Reset to false in Awake. While it is true, checkAndShowEnergyInfo only re-snapshots energy
	/// and returns, so regeneration or shield growth cannot raise onBeingHurt.
	/// </summary>
	public static bool isRenenerationHpOrShieldGrowthAtThisMoment = false;


	public bool unlockEarth
	{
		get { return _unlockEarth; }
		set { _unlockEarth = value; }
	}


	public bool _isTargetInLoS = false;
	private FTimer _earthInterruptTimer;


	/// <summary>
	/// Looks up the BulletMaker on the player's "PlayerRoot" child on the first call and caches it
	/// in a static field, so later calls skip the Find.
	/// </summary>
	public static BulletMaker getInstance()
	{
		if (_meInstance == null)
		{
			_meInstance = Main.GetPlayer().transform.Find("PlayerRoot").transform.GetComponent<BulletMaker>();
		}

		return _meInstance;
	}

	/// <summary>
	/// The c1 values go to the Flame/InnerCore emitter and the c2 values to Flame/OuterCore in
	/// UpdatePrefab. The argument is returned so Awake can assign the result back, which keeps the
	/// values whether Particlesettings is a class or a struct.
	/// </summary>
	private Particlesettings SetDefaultSettings(Particlesettings element)
	{
		//click burst #1 0
		element.c1_minSize = 0.4f;
		element.c1_maxSize = 0.4f;
		element.c1_minEnergy = 0.1f;
		element.c1_maxEnergy = 1.5f;
		element.c1_minEmission = 30.0f;
		element.c1_maxEmission = 30.0f;
		element.c1_localVelocity = 0.5f;
		element.c1_sizeGrow = -0.5f;
		
		//click burst 3
		element.c2_minSize = 0.4f;
		element.c2_maxSize = 0.4f;
		element.c2_minEnergy = 0.2f;
		element.c2_maxEnergy = 1.0f;
		element.c2_minEmission = 10.0f;
		element.c2_maxEmission = 15.0f;
		element.c2_localVelocity = 0.0f;
		element.c2_sizeGrow = -0.5f;

		return element;
	}

	private bool _unlockEarth = false;

	/// <summary>
	/// initAbilities must run first so that _abilities[0] holds the dodge before any swipe or
	/// updateShooting call reads it.
	/// </summary>
	private void Awake()
	{
//Initializing abilities
		initAbilities();
		// save element reference
		_gridControl = GridControl.getInstance();
		
		// The controller is given the grid control right after creation; reInitFireBeamSpawnPoint
		// later passes it the beam transform.
		_weaponSkillController = new WeaponSkillController();
		_weaponSkillController.assignGridControl(_gridControl);
		
		// switch shoot stopper
		isRenenerationHpOrShieldGrowthAtThisMoment = false;
		
		// visual settings
		defaultBulletSettings = new Particlesettings();
		defaultBulletSettings = SetDefaultSettings(defaultBulletSettings);

		_soundLaser = transform.Find("Sounds").Find("SoundLaser").gameObject.GetComponent<AudioSource>();
		// Five slots. isCooldown takes a 1-based weapon index, so valid indices are 1 to 5; 0 or 6
		// would throw IndexOutOfRangeException.
		_countCoolDownTimes = new float[5];
		
		// The same delegate is removed in OnDestroy, which keeps the pausing manager from calling
		// into a destroyed component.
		ContextPausingManager.getInstance().addEventListener("pause_event", handlePauseEvent);
	}

	private void handlePauseEvent(CustomEvent e)
	{
		PauseEvent pe = (PauseEvent)e;
		bool isPauseOnGameOver = pe.isPauseOnGameOver;
		bool isPaused = pe.isPaused;
		if(isPaused)
		{
			// A pause caused by game over leaves projectiles running. Any unpause resumes them
			// whether or not they were paused.
			if(!isPauseOnGameOver)
			{
				PausableProjectilesContainer.pauseProjectiles();
			}
		}
		else
		{
			PausableProjectilesContainer.resumeProjectiles();
		}
	}

		public WeaponSkillController getWeaponSkillController()
		{
			return _weaponSkillController;
		}

	private void initAbilities()
	{
		// The detector is pumped in LateUpdate, and its "swipe" events reach onSwipe.
		_gestureDetector = new GestureDetector();
		_gestureDetector.addEventListener("swipe", onSwipe);

		// initialize abilities
		_abilities = new List<BaseAbility>();

		GameObject player = Main.GetPlayer();
		// The dodge controller is added as a component on the player object and is the only entry,
		// so index 0 is the dodge for getDodgeController, onSwipe and updateShooting.
		_abilities.Add(player.AddComponent<DodgeController>());// adds new coponent
	}

	private GameObject UpdatePrefab(GameObject prefab, Particlesettings settings)
	{
		// Returns the prefab unchanged when it is null or has no Flame/InnerCore child. Once
		// InnerCore exists, Flame/OuterCore is expected to exist as well.
		if (prefab == null)
		{
			return prefab;
		}

		// get emitters
		ParticleEmitter emit1;
        ParticleAnimator anim1;
        Transform transOne = prefab.transform.FindChild("Flame/InnerCore");
		if (transOne == null)
		{
			return prefab;
		}
		emit1 = prefab.transform.FindChild("Flame/InnerCore").particleEmitter;
        anim1 = prefab.transform.FindChild("Flame/InnerCore").GetComponent<ParticleAnimator>();
		
        ParticleEmitter emit2;
        ParticleAnimator anim2;
		emit2 = prefab.transform.FindChild("Flame/OuterCore").particleEmitter;
		anim2 = prefab.transform.FindChild("Flame/OuterCore").GetComponent<ParticleAnimator>();
		
		// set settings to emitters
		emit1.minSize = settings.c1_minSize;
		emit1.maxSize = settings.c1_maxSize;
		emit1.minEnergy = settings.c1_minEnergy;
		emit1.maxEnergy = settings.c1_maxEnergy;
		emit1.minEmission = settings.c1_minEmission;
		emit1.maxEmission = settings.c1_maxEmission;
		// Local velocity is applied only along the Y axis; the settings hold a single float per
		// core.
		emit1.localVelocity = new Vector3(0, settings.c1_localVelocity, 0);
        anim1.sizeGrow = settings.c1_sizeGrow;
        
		emit2.minSize = settings.c2_minSize;
		emit2.maxSize = settings.c2_maxSize;
		emit2.minEnergy = settings.c2_minEnergy;
		emit2.maxEnergy = settings.c2_maxEnergy;
		emit2.minEmission = settings.c2_minEmission;
		emit2.maxEmission = settings.c2_maxEmission;
		emit2.localVelocity = new Vector3(0, settings.c2_localVelocity, 0);
        anim2.sizeGrow = settings.c2_sizeGrow;
		
		return prefab;
	}
	public int getShootingButton()
	{
		// Casts the configured mouse control type enum to its integer value.
		return (int) GameGlobalVariables.MOUSE_CONTROL_TYPE;
	}
	
	#region Checking energy action
	// current flag timer
	private float _floatingTime = 0.0f;
	// energy before changing
	private int _initFloatingEnergy = 100;
	// lock
	private bool _lockFloatingHp = false;
	
	float _lastValidatedEnergyValue = 0;
	
	///////////////////////////////////////////////////////
	// save and send information about energy
	public void updateCurrentFloatingInfo()
	{
		// While locked, the snapshot used to measure floating energy change stays frozen.
		if (_lockFloatingHp == true)
		{
			return;
		}
		// Energy and shield are rounded separately before adding: 42.6 energy and 10.4 shield give
		// 43 + 10 = 53.
		_initFloatingEnergy = Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY) + Mathf.RoundToInt(GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER);
	}
	#endregion
	
	//Dragging section

	void beginDraggingObjectByWindWeapon(CustomEvent e)
	{
	}

	void Start()
	{
		fireMaterial = (Material)Resources.Load("Materials/LightningsMaterials/FireLightning Mat");
		windMaterial = (Material)Resources.Load("Materials/LightningsMaterials/WindLightning Mat");
		_playerTransform = Main.GetPlayer().transform;
		GFTools.prepareAudioSource(_soundLaser);
		_playerControl = PlayerAnimationControl.getInstance();
		
		// The spawn point is optional here. Without it, the renderer and lightnigBolt stay unset
		// until reInitFireBeamSpawnPoint is called.
		if (fireBeamSpawnPoint)
		{
			_fireBeamParticleRenderer = fireBeamSpawnPoint.GetComponent<ParticleRenderer>();
			// The beam starts with the wind material even though both materials are loaded.
			fireBeamSpawnPoint.renderer.material = windMaterial;
			lightnigBolt = fireBeamSpawnPoint.GetComponent<LightningBolt>();
		}
		
		_soundControl = getSoundControl();
	}
	
	/// <summary>
	/// Lazily creates the sound control on the first call, so calls made before Start still get an
	/// instance.
	/// </summary>
	public ISoundControl getSoundControl()
	{
		if(_soundControl == null)
		{
			_soundControl = new BaseSoundControl(gameObject, SoundNames.PLAYER_SHOOT_SOUNDS_DICT, "Sounds/Weapons/", true);
		}
		return _soundControl;
	}
	
	public void turnOnFireRenderer(bool pOn)
	{

		if (GameGlobalVariables.WEAPON_MODE == WeaponModes.WIND)
		{
			if (DevicesLevelValues.WIND_SWITCH == false)
			{
				switchFire(false, false, false);
			}
		}
		// Restarts the one-second window that checkAndShowEnergyInfo uses, and takes a fresh
		// energy snapshot.
		_floatingTime = Time.time;
		updateCurrentFloatingInfo ();
	}
	
	/// <summary>
	/// Unlike Start, it does not check for null: the parameter must have a LightningBolt component.
	/// It marks the bolt as the player's and hands the new transform to the weapon skill
	/// controller.
	/// </summary>
	public void reInitFireBeamSpawnPoint (GameObject fireBeamSpawnPointParam) {
		fireBeamSpawnPoint = fireBeamSpawnPointParam;
		_fireBeamParticleRenderer = fireBeamSpawnPoint.GetComponent<ParticleRenderer>();
		fireBeamSpawnPoint.renderer.material = windMaterial;
		lightnigBolt = fireBeamSpawnPoint.GetComponent<LightningBolt>();
		lightnigBolt.is_player_flag = true;
		_weaponSkillController.onReInitPlayer (fireBeamSpawnPoint.transform);
	}
	
	public ParticleRenderer getFirebeamParticleRenderer ()
	{
		return _fireBeamParticleRenderer;
	}
	
	[HideInInspector]
	public GameObject fireBeamSpawnPoint;
	private ParticleRenderer _fireBeamParticleRenderer;
	
	[HideInInspector]
	public LightningBolt lightnigBolt;
	[HideInInspector]
	public Material fireMaterial;
	[HideInInspector]
	public Material windMaterial;
	
	private Transform _playerTransform;
	private GridControl _gridControl;
	private AudioSource _soundLaser;
	private PlayerAnimationControl _playerControl;
	private ISoundControl _soundControl;
	
	public void delayLetPutMine()
	{
		letPutMine = false;
		// Started by name with a 0.25 s delay. Each call starts its own coroutine, so the first
		// one to finish sets letPutMine back to true.
		StartCoroutine("delayToLetPutMine", 0.25f);
	}
	private IEnumerator delayToLetPutMine (float delay){
		yield return new WaitForSeconds(delay);
		letPutMine = true;
	}

	#region Earth shooting
	private GameObject _stoneInstant;
	#endregion
	
	public bool isCooldown(int pWeaponIndex)
	{
		// Converts the 1-based weapon index to the array slot: weapon 1 reads slot 0.
		return _countCoolDownTimes[pWeaponIndex - 1] > 0.0f;
	}
	
	public bool canShoot(Transform pTarget, bool pIsDrain = false) 
	{
		return _weaponSkillController.canShoot(pTarget, pIsDrain);
	}
	
	public bool canAttackTarget(Transform pTarget, bool pForceDrain) {
		return _weaponSkillController.canAttackTarget(pTarget, pForceDrain);
	}
	
	// weapons: > 0.?sec is time to drain, after - shooting, otherwise - shooting
	private bool canShootDecideAboutDrain(Transform pTarget)
	{
		// Drain is requested only when the flag is set and the press has lasted over 0.4 s. A
		// press at 10.0 checked at 10.5 gives 0.5 > 0.4, so drain is requested.
		bool decide = _checkDrainCondition && ((Time.time - _mouseDownTime) > 0.4f);
		return canShoot(pTarget, decide);
	}
	
	#region Ability actions
	private static BulletMaker _meInstance;
	#endregion
	
	/// <summary>
	/// Gets the instace of dodge controller
	/// </summary>
	/// <returns>The dodge controller.</returns>
	public DodgeController getDodgeController()
	{
		// Relies on initAbilities having put the DodgeController at index 0.
		return ((DodgeController)_abilities[0]);
	}
	
	
	/// <summary>
	/// Runs after all Update calls each frame, so swipes are detected once per frame.
	/// </summary>
	private void LateUpdate()
	{
		_gestureDetector.updateGestureDetector();
	}
//Shooting action
	public void updateShooting()
	{
		//Do not bother to check if we shooting already
		if (playerIsShooting())
		{
			return;
		}
		
		// While a dodge runs, the target is dropped from both this component and the bolt, so the
		// shot cannot resume after the dodge.
		if (_abilities[0].inProgress() == true)
		{
			_target = null;
			lightnigBolt.target = null;
			return;
		}
		
		//Mouse button down first frame
		if (GameplayInput.MainInputPointer.down)
		{
			_waitForMouseUp = false;
			
			//Get Raycasted object
			_target = RayCastHelper.getTarget();

			// The bolt gets the raycast target right away, even when it is null, so onShoot later
			// reads the target from the bolt.
			lightnigBolt.target = _target; // putting aimed object to LightningBolt to reflect on the screen
			_mouseDownTime = Time.time;
			
			if (_target != null)
			{
				GameElement el = _target.GetComponent<GameElement>();
				if (el != null && !el.killed)
				{
					// Only a live GameElement stops the grid and makes it wait for release;
					// pressing empty space or a killed element leaves grid movement alone.
					_gridControl.isRunning = false;
					_gridControl.waitForMouseUp = true;
				}
			}
		}
		
		// Hold time decides the branch. With a press at 5.0, a release at 5.3 takes the
		// special-skill path at the pointer position; still holding at 5.5 takes the primary path.
		// Crystal mode always takes the primary path.
		bool isAimingModeActivated = (Time.time - _mouseDownTime) > 0.4f;
		
		if (isAimingModeActivated || GameGlobalVariables.WEAPON_MODE == WeaponModes.CRYSTAL)
		{
			// Blocks the primary path after a quick tap has already fired the special skill.
			if (_waitForMouseUp)
			{
				return;
			}
			
			updateAccordingToPrimarySkill();
			return;
		}
		else
		{
			updateAccordingToSpecialSkills();
		}
	}
	
	private void updateAccordingToSpecialSkills()
	{
		// Acts only on the frame the pointer is released.
		if (GameplayInput.MainInputPointer.up == false)
		{
			return;
		}
		
		// Set before shooting so later calls in the same press skip the primary path.
		_waitForMouseUp = true;
		_weaponSkillController.shoot(GameplayInput.MainInputPointer.currentPosition);
	}
	
	/// <summary>
	/// Public entry point that also guards against an ongoing shot. Before 0.4 s it fires only on
	/// release; after that it calls onShoot on every call while held, but onShoot clears _target
	/// after a shot, so one press fires once.
	/// </summary>
	public void updateAccordingToPrimarySkill()
	{
		//Controlling controller animations
		if (playerIsShooting())
		{
			return;
		}
		//if mouse has been moved long enough
		bool isAimingModeActivated = (Time.time - _mouseDownTime) > 0.4f;
		if (isAimingModeActivated == false)
		{
			//... and mouse is up
			if (GameplayInput.MainInputPointer.up == false)
			{
				return;
			}
		}
		
		//Fireball
		onShoot();
	}

	/// <summary>
	/// On the shoot button release. This function is some kind of private but can be
	/// accesed by other classes. 
	/// </summary>
	private void onShoot()
	{
		// Checks run in order: rune layer, missing raycast target, missing bolt target,
		// canAttackTarget, then canShoot. The hold state is passed to each check and to the shot
		// as the drain flag.
		bool isAimingModeActivated = (Time.time - _mouseDownTime) > 0.4f;
		if (_target != null)
		{
			//If target is a Rune
			if (_target.gameObject.layer == 27)
			{
				_target = null;
			}
		}
		
		//Check if Target was killed before MouseUp
		if (_target == null)
		{	
			lightnigBolt.target = null;
			return;
		}
		// Reached only with a live target, so the drain flag is cleared even if a later check
		// refuses the shot.
		_checkDrainCondition = false;

		// The bolt's target can differ from _target because setTheTargetForFire writes to the bolt
		// directly, and the bolt's target is the one that gets attacked.
		if (lightnigBolt.target == null)
		{
			return;
		}
		
		if (!canAttackTarget (lightnigBolt.target, isAimingModeActivated))
		{
			return;
		}
						

		if (!canShoot (lightnigBolt.target, isAimingModeActivated))
		{
			return;
		}
		
		_weaponSkillController.shoot(lightnigBolt.target, isAimingModeActivated);
		// Clearing the target makes later calls in the same press return at the null check.
		_target = null;
	}
	
	public void updateAbilities()
	{
		//Do nothing with abilities at this time
	}

	private void onSwipe(CustomEvent e)
	{
		//Conditions to use dodge
		if (_abilities[0].inProgress() == true)
			return;
		// Listeners are told before run, so they see the state from before the dodge starts.
		if (onBeginDodge != null)
			onBeginDodge();
		// The swipe payload must hold a Vector3 at slot 0 and a float at slot 1, or the unboxing
		// casts throw.
		_abilities[0].run((Vector3) e.getDataAt(0),(float)e.getDataAt(1));
	}

	void useDodge()
	{
	}

	/// <summary>
	/// The enum value is used directly as a list index, so it must match the ability order built in
	/// initAbilities.
	/// </summary>
	public bool isAbilityInProgress(Abilities pAbility)
	{
		return _abilities[(int)pAbility].inProgress();
	}
	/// <summary>
	/// Is the player fireing?
	/// </summary>
	/// <returns><c>true</c> if player is shooting; otherwise, <c>false</c>.</returns>
	public bool playerIsShooting() {
		return _weaponSkillController.isShooting();
	}

	#region Startup Wind magic actions
	/// <summary>
	/// Method is not used. Particle emmitters of wind shooting depend on other settings.
	/// </summary>
	public void prepareWindEffect()
	{
		
	}
	#endregion
		
	public float getFloatingTimer() {
		return _floatingTime;
	}
	public void setFloatingTime(float pNewtime) {
		_floatingTime = pNewtime;
	}
	
	public void lockFloatingHp(bool plock)
	{
		_lockFloatingHp = plock;
	}
	
	public void checkAndShowEnergyInfo(bool pImmedietly = false, bool pShield = false) {

		// During regeneration or shield growth, it only re-snapshots both values and returns, so
		// gains are never treated as hits.
		if (isRenenerationHpOrShieldGrowthAtThisMoment == true)
		{
				_initFloatingEnergy = Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY) + Mathf.RoundToInt(GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER);
				// Mode 1 tracks energy plus shield and mode 2 tracks energy alone. These match the
				// comparisons used for hit detection below.
				if (DevicesLevelValues.DRAIN_INTERRUPT == 1)
				{
					_lastValidatedEnergyValue = GameGlobalVariables.LevelStats.ENERGY + GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER;
				}
				else 
				{
					_lastValidatedEnergyValue = GameGlobalVariables.LevelStats.ENERGY;
				}
				return;
		}
		else
		{
			//отправка сигнала о том, что игрока только что ударили
			if (onBeingHurt != null)
			{
				//если энерджи анлимитед и уровень щита уменьшился
				//или лимитед и энерджи уменьшилось
				if (DevicesLevelValues.DRAIN_INTERRUPT == 1 && _lastValidatedEnergyValue > GameGlobalVariables.LevelStats.ENERGY + GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER)
				{
					onBeingHurt();
				}
				else if (DevicesLevelValues.DRAIN_INTERRUPT == 2 && _lastValidatedEnergyValue > GameGlobalVariables.LevelStats.ENERGY)
				{
					onBeingHurt();
				}
				
			}
			// The snapshot starts at 0, so the first comparison cannot raise onBeingHurt unless
			// the totals are negative. Example for mode 1: last value 80, now energy 60 and shield
			// 15 gives 75 < 80, so onBeingHurt fires. In mode 2, a drop in shield alone does not
			// fire.
			if (DevicesLevelValues.DRAIN_INTERRUPT == 1)
			{
				_lastValidatedEnergyValue = GameGlobalVariables.LevelStats.ENERGY + GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER;
			}
			else
			{
				_lastValidatedEnergyValue = GameGlobalVariables.LevelStats.ENERGY;
			}
		}
		
		//relative POINT! show losing or adding energy
		if (_lockFloatingHp == true)
		{
			return;
		}
		
		// Rounded the same way as _initFloatingEnergy so the two compare exactly.
		int energy = Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY) + Mathf.RoundToInt(GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER);
		
		// At exactly 100 for both, nothing has changed, so the method returns early.
		if (energy == 100 && _initFloatingEnergy == 100)
		{
			return;
		}
		
		// Negative totals are clamped before comparison: -5 is treated as 0.
		if (energy < 0)
		{
			energy = 0;
		}
		
		// Before the prepare popup has passed, changes only move the snapshot, so nothing is
		// measured against the old value.
		if (GameGlobalVariables.AFTER_PREPARE_POPUP == false)
		{
			_initFloatingEnergy = Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY) + Mathf.RoundToInt(GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER);
			return;
		}
		
		// No change since the snapshot means nothing to report.
		if (energy - _initFloatingEnergy == 0)
		{
			return;
		}
		
		if (_initFloatingEnergy < 0)
		{
			return;
		}
		// time sensit'
		if (pImmedietly == true || (_floatingTime + 1.0f) < Time.time)
		{
			// The snapshot is refreshed at most once per second unless pImmedietly is true. With
			// _floatingTime at 3.0, a call at 3.5 keeps the old value, while one at 4.2 replaces
			// it.
			_floatingTime = Time.time;
			_initFloatingEnergy = Mathf.RoundToInt(GameGlobalVariables.LevelStats.ENERGY) + Mathf.RoundToInt(GameGlobalVariables.Shield.PLAYERS_CURRENT_SHIELD_POWER);
		}
	}
	
	private bool canShotAfterDelay()
	{
		return _playerControl.canShotAfterDelay();
	}
	
	public bool isPathBetweenObjectsClear (Transform targetParam, bool pTakeTiledPosition = true)
	{
		Vector3 myPosition;
		if(pTakeTiledPosition) {
			myPosition = _playerTransform.position;
		} else {
			myPosition = _gridControl.player.transform.position;
			// With pTakeTiledPosition false, the grid player's position is used but its height is
			// rebuilt from the level index: level 2 gives CURRENT_LEVEL_ADD_Y + 0.18 + 10.
			myPosition.y = LevelGridControl.CURRENT_LEVEL_ADD_Y + 0.18f + _gridControl.playerPosition[2] * 5;
		}
		Vector3 obstaclePos6 = ScreenWorldTools.isPathBetweenObjectsClear (myPosition, targetParam,
			new string[] {"Enemy", "NPC", "MoveableObject", "MoveableObjectOnFire"}, 100, 8, 
			21, -100);

		// A zero vector from the path check means the path is clear; any other value is the
		// obstacle's position.
		if (obstaclePos6 != Vector3.zero)
		{
			return false;
		}
		return true;
	}
	
	public bool isPathBetweenObjectsClearToExactOutTileArea(Transform targetParam, out Vector3 pOutExactArea, out Vector3 pOutPosOfObstacle, bool pTakeTiledPosition = true, bool pCheckAllReservatedTiles = false)
	{
		Vector3 myPosition;
		if(pTakeTiledPosition)
		{
			// Builds the position from grid coordinates: x from playerPosition[0], z from
			// playerPosition[1], and height from the level in playerPosition[2], as in
			// isPathBetweenObjectsClear.
			myPosition = new Vector3(_gridControl.playerPosition[0], LevelGridControl.CURRENT_LEVEL_ADD_Y + 0.18f + _gridControl.playerPosition[2] * 5, _gridControl.playerPosition[1]);
		} 
		else
		{
			myPosition = _gridControl.player.position;
			myPosition.y = LevelGridControl.CURRENT_LEVEL_ADD_Y + 0.18f + _gridControl.playerPosition[2] * 5;
		}
		
		Vector3 obstaclePos6 = Vector3.zero;
		// Without the all-tiles option, only the target's own position is tested, and on success
		// the exact area is that position.
		if(!pCheckAllReservatedTiles)
		{
			obstaclePos6 = ScreenWorldTools.isPathBetweenObjectsClear (myPosition, targetParam,
				new string[] {"Enemy", "NPC", "MoveableObject", "MoveableObjectOnFire"}, 100, 8, 
				21, -100);
			
			if(obstaclePos6 != Vector3.zero) 
			{
				pOutPosOfObstacle = obstaclePos6;
				pOutExactArea = Vector3.zero;
				return false;
			}
			pOutPosOfObstacle = obstaclePos6;
			pOutExactArea = targetParam.position;
			return true;
		}
		else
		{ // we need to check all tiles for interactive objects (mostly blocks)
			// Interactive objects are tested cell by cell over the tiles reserved by their default
			// rotation; the first clear cell wins.
			MBInteractiveObject interactiveObjectComp = targetParam.transform.gameObject.GetComponent<MBInteractiveObject>();
			if(interactiveObjectComp != null)
			{
				Int3[] reservatedTiles = BasicIntersection.determineGrid(interactiveObjectComp.interactiveObject.getId(), 
					interactiveObjectComp.interactiveObject.getDefaultRotation());
				Vector3 currentReservedTile = Vector3.zero;
				foreach(Int3 cell in reservatedTiles)
				{
					// Cells shift only x and z from the target's position; height stays the
					// target's. With cells (0,0) and (1,0), if the first is blocked and the second
					// is clear, the exact area is target x + 1.
					currentReservedTile.Set(targetParam.position.x + cell.x, 
						targetParam.position.y, 
						targetParam.position.z + cell.z);
					
					
					obstaclePos6 = ScreenWorldTools.isPathBetweenObjectsClear (myPosition, currentReservedTile,
						new string[] {"Enemy", "NPC", "MoveableObject", "MoveableObjectOnFire"}, 100, 8, 
						21, -100);
					
					// A zero vector means this cell has a clear path.
					if(obstaclePos6 == Vector3.zero)
					{ // some layer is clear
						pOutExactArea = currentReservedTile;
						pOutPosOfObstacle = obstaclePos6;
						return true;
					}
				}
			}
			else
			{
				// Objects without MBInteractiveObject get a single test at their own position.
				Vector3 currentReservedTile = new Vector3(targetParam.position.x, 
					targetParam.position.y, 
					targetParam.position.z);
					
					
					obstaclePos6 = ScreenWorldTools.isPathBetweenObjectsClear (myPosition, currentReservedTile,
						new string[] {"Enemy", "NPC", "MoveableObject", "MoveableObjectOnFire"}, 100, 8, 
						21, -100);
					
					if(obstaclePos6 == Vector3.zero)
					{ // some layer is clear
						pOutExactArea = currentReservedTile;
						pOutPosOfObstacle = obstaclePos6;
						return true;
					}
			}
			
			// On failure, the area is zero and the obstacle is the one from the last cell tested.
			// With no cells, the obstacle stays the initial zero vector.
			pOutExactArea = Vector3.zero;
			pOutPosOfObstacle = obstaclePos6;
			return false;
		}
	}
	
	public void switchFire(bool isOn, bool ommitSingleShoot = false, bool forceProduceProjetile = false, bool playShootAnimation = true, bool pNullTarget = true)
	{
	}
	#region Stop shooting sounds
	public void turnOffSounds()
	{
		// Works before Awake has found the laser source.
		if (_soundLaser == null)
		{
			return;
		}
		
		if (_soundLaser.isPlaying)
		{
			_soundLaser.Stop();
		}
	}
	
	/// <summary>
	/// Legacy target comparation method
	/// </summary>
	/// <returns><c>true</c>, if same target along this both objects <c>false</c> otherwise.</returns>
	/// <param name="target">Target.</param>
	public bool compareTarget(Transform target)
	{
		// Reference equality against the bolt's current target; a null argument matches when the
		// bolt has no target.
		if (lightnigBolt.target == target) 
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Apply target to Lightning Bolt
	/// </summary>
	/// <param name="target">Target.</param>
	public void setTheTargetForFire (Transform target) 
	{
		// Writes to the bolt only; _target is left unchanged, and onShoot attacks the bolt's
		// target.
		lightnigBolt.target = target;
	}
	#endregion

	/// <summary>
	/// Legacy method to compare targets.
	/// </summary>
	/// <returns><c>true</c>, if target is me <c>false</c> otherwise.</returns>
	/// <param name="target">Target.</param>
	public bool checkIfTargetIsMe (Transform target)
	{
		// Same reference comparison against the bolt's target as compareTarget.
		if (lightnigBolt.target == target)
		{
			return true;
		}
		return false;
	}

	#region Destruction process
	void OnDestroy()
	{
		_weaponSkillController.clean();
		// Uses the same delegate registered in Awake so the listener is actually removed.
		ContextPausingManager.getInstance().removeEventListener("pause_event", handlePauseEvent);
	}
	#endregion//Destruction process
	
	#region Inner representating structures
	private struct EarthCoroutineStruct
	{
		public float delay;
		public bool isActionFromButton;
		public EarthCoroutineStruct(float pDelay, bool pIsActionFromButton) 
		{
			delay = pDelay;
			isActionFromButton = pIsActionFromButton;
		}
	}
	#endregion
}
