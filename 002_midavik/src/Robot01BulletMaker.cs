/*
 * Runs the shooting logic of one Robot01. Awake registers asyncUpdate, together with the
 * line-of-sight update, with AsyncEnemyCallsController. Each asyncUpdate then decides whether the
 * robot is IDLE or ATTACKING and whether it fires. It checks whether the player is in view, on the
 * same floor, within shooting distance and within the gun root's turning range. Vision events,
 * scout alarms and being shot set _playerInView. Firing either spawns pooled projectiles at an
 * interval or, when projectile logic is blocked, switches a continuous beam on and off.
 * Robot01AnimationControl receives the state and gun animation calls, and tuning values come from
 * GamePlay tables indexed by getMyIDInArray(_myID).
 */
using UnityEngine;
using System.Collections;

public class Robot01BulletMaker : IRobotControl, IRobotBulletMaker
{ 
    private GameObject myMuzzle;
    
    private GameObject _fireBeamSpawnPoint;
    
    private ParticleRenderer fireBeamParticleRenderer;

    private LightningBolt _lightnigBolt;

    private Light _fireBeamLight;

    private GridReservationManager _gridReserviationManagerMy;
    
    [HideInInspector]
    public bool fireBeamIsOn = false;

    private Material _fireMaterial;

    private GameObject _player;

    private Robot01AnimationControl _robot01AnimationControl;

    /// <summary>
    /// Starts at 100 until the first in-view update measures the real distance.
    /// </summary>
    private float _distanceToPlayer = 0f;

    private bool _playerInView = false;

    /// <summary>
    /// False right after the player is spotted; the first in-view update plays the spot sound once
    /// and sets it.
    /// </summary>
    private bool _waitForViewStatusChange = false;

    /// <summary>
    /// Time left before the robot may fire; it is reset from DELAY_BEFORE_SHOOT_ROBOT01 whenever
    /// the player leaves range or view.
    /// </summary>
    private float _countDownBeforeMayShoot = 0f;

    private float _lastTimePlayedHitSound = 0f;

    private GameObject _projectileInstant = null;

    /// <summary>
    /// Starts at 0, so the first shot comes as soon as the pre-shoot countdown ends.
    /// </summary>
    private float _countTimeToNextShoot = 0f;

    private Robot01GunRootAutoRotate _robot01gunRootAutoRotate;
    private AsyncEnemyCallsController.BinderLosAndPathFindingFunc _binderLosAndPathFinding;
    protected IPausableObjectsContainer _pausablesContainer;
    /// <summary>
    /// Lets slot 2 of the hit statistics count once per engagement instead of once per shot.
    /// </summary>
    private bool _mayCountStatisticsHit = true;

    private void Awake()
    {
        initBase();
        _asyncEnemyCallsController = AsyncEnemyCallsController.getInstance();
        // The binder ties asyncUpdate and the line-of-sight update to this object. The same
        // instance is later given priority, has it removed, and is cleaned on destroy.
        _binderLosAndPathFinding = new AsyncEnemyCallsController.BinderLosAndPathFindingFunc(new AsyncEnemyCallsController.EnemyPathFindingFunc(asyncUpdate), new AsyncEnemyCallsController.EnemyLosFunc(_robotLineOfSightObject.updateLoS), gameObject);
        _asyncEnemyCallsController.addFunc(_binderLosAndPathFinding);
        
        _fireMaterial = Resources.Load("Materials/LightningsMaterials/FireLightning Mat") as Material;
        _gridReserviationManagerMy = GridReservationManager.getInstance();
        _robot01gunRootAutoRotate = gameObject.transform.Find("GunRoot").GetComponent<Robot01GunRootAutoRotate>();
        _gameStatsManager = GameStatsManager.getInstance();
        _levelGridControl = LevelGridControl.getInstance();
        _robotSoundControl = GetComponent<RobotSoundControl>();
        _fireBeamSpawnPoint = RecursionTools.findChildOfNameOfType<Transform>(gameObject, "FireBeamSpawnPoint", false).gameObject;
        fireBeamParticleRenderer = _fireBeamSpawnPoint.GetComponent<ParticleRenderer>();
        _fireBeamLight = _fireBeamSpawnPoint.GetComponent<Light>();
        _fireBeamSpawnPoint.renderer.material = _fireMaterial;
        _lightnigBolt = _fireBeamSpawnPoint.GetComponent<LightningBolt>();
        _player = Main.GetPlayer().gameObject;
        // The lightning bolt aims at the player from the start.
        setTheTargetForFire(_player.transform);
        _robot01AnimationControl = GetComponent<Robot01AnimationControl>();
        _distanceToPlayer = 100f;
        _robotIndexAccordingToClassName = 1;

        GameObject muzzlePrefab = PrefabRetriever.GetPrefab("-Effects/muzzlePrefab", false) as GameObject;
        // One muzzle effect per robot, parented to the spawn point and reused for every shot.
        myMuzzle = GameObjectFactory.InstantiateWithDebug(muzzlePrefab) as GameObject;
        myMuzzle.transform.parent = _fireBeamSpawnPoint.transform;
        _pausablesContainer = new PausableProjectilesContainer();
        

    }

    public AsyncEnemyCallsController.BinderLosAndPathFindingFunc getBinderAsyncFunc()
    {
        return _binderLosAndPathFinding; 
    }

    private void Start()
    {
        _mbInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();
        // Start runs after every Awake, so the MBInteractiveObject's id is read here. The
        // per-robot tables used by this class are indexed by getMyIDInArray of this id.
        _myID = _mbInteractiveObject.interactiveObject.getId();
        _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT01[GamePlay.Enemy.getMyIDInArray(_myID)];
        SetColliderSettings();
        
    }

    public bool amIGoingToTheLastSeenPlayerPosition()
    {
        return false;
    }

    public int getMyId()
    {
        return _myID;
    }

    public void setMyID(int myID)
    {
        _myID = myID;
    }

    public bool isPlayerInMyView()
    {
        return _playerInView;
    }

    /// <summary>
    /// Health, score and shield come from per-id tables; inithealthBar is called only after
    /// maxHealth has been set.
    /// </summary>
    public override void setTheSettingsInRobotControl()
    {
        _robotControl.maxHealth = GamePlay.Enemy.ROBOT01_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];
        _robotControl.scoreForThisElement = GamePlay.Score.SCORE_ON_ROBOT01_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_myID)];
        _robotControl.inithealthBar();

        // The shield starts equal to its initial value.
        _robotControl.shield = _robotControl.initialShieldValue=GamePlay.Enemy.ROBOT_01_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
        _robotControl.maxShieldValue = GamePlay.Enemy.ROBOT_01_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
    }

    private void OnDestroy()
    {
    
        _pausablesContainer = null;
        // Exceptions from cleaning the binder are swallowed, so the rest of teardown is not
        // interrupted.
        try
        {
            _asyncEnemyCallsController.clean(_binderLosAndPathFinding);
        }
        catch
        {
        }
        
    }

    /// <summary>
    /// Called through the async controller. Each branch ends by setting the animation state.
    /// Priority is added only when entering ATTACKING and removed only when leaving a non-IDLE
    /// state, so repeated calls in the same state neither add nor remove it again.
    /// </summary>
    public void asyncUpdate()
    {
        if(_robotControl.killed)
        {
            switchFire(false);
            return;
        }
        // While any menu is open, the robot stops firing and idles.
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            switchFire(false);
            if (_robot01AnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.IDLE)
            {
                _asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFinding);
            }
            _robot01AnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            return;
        }
        if (_playerInView)
        {
            // A player on another floor level is dropped from view and this update ends as if
            // he were out of view.
            if (_mbInteractiveObject.interactiveObject.getLevel() != _playerGridControl.playerPosition[2])
            {
                switchFire(false);
                _playerInView = false;
                if (_robot01AnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.IDLE)
                {
                    _asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFinding);
                }
                _robot01AnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
                return;
            }

            _distanceToPlayer = Vector3.Distance(transform.position, _player.transform.position);
            
            // The spot sound plays once per spotting. If the player is already within shooting
            // distance, the weapon activation sound plays too.
            if (!_waitForViewStatusChange)
            {
                _robotSoundControl.playSoundAlt("RobotOnHostileSpot", -1, false, false, false, false);
                _waitForViewStatusChange = true;
                if (_distanceToPlayer <= GamePlay.Enemy.ROBOT01_START_SHOOTING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)])
                {
                _robotSoundControl.playOrStopSound("activateWeapon", true, 1f);
                }
            }

            // Firing needs both shooting distance and a gun root that can turn to the player.
            if (_distanceToPlayer <= GamePlay.Enemy.ROBOT01_START_SHOOTING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)] && _robot01gunRootAutoRotate.canRotateToTarget(_player.transform.position))
            {
                if (_robot01AnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.ATTACKING)
                {
                    _asyncEnemyCallsController.addFuncPriority(_binderLosAndPathFinding);
                }
                _robot01AnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.ATTACKING;
                // The countdown scales with attack speed: a 1 s delay with factor 2 reaches zero
                // after 0.5 s in range.
                _countDownBeforeMayShoot -= Time.deltaTime * _robot01AnimationControl.getAttackSpeedFactor();
                if (_countDownBeforeMayShoot <= 0)
                {
                    // After the countdown, switchFire(true) is called on every update; the shot
                    // interval inside it paces the projectiles.
                    switchFire(true);
                }
            }
            else
            {
                // Leaving range restarts the full pre-shoot delay.
                _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT01[GamePlay.Enemy.getMyIDInArray(_myID)];
                switchFire(false);
                if (_robot01AnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.IDLE)
                {
                    _asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFinding);
                }
                _robot01AnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            }
        }
        else
        {
            if (_robot01AnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.IDLE)
            {
                _asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFinding);
            }
            _robot01AnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            switchFire(false);
        }
    }

    public override void playerIsShootingMe()
    {
        // Being shot makes the robot face the player and count him as in view, even without line
        // of sight.
        _robot01AnimationControl.instantlyLookAtPlayer = true;

        // Hit sounds play at most once per CRYSTAL_COOLDOWN seconds.
        if(Time.time >= _lastTimePlayedHitSound + DevicesLevelValues.CRYSTAL_COOLDOWN)
        {
            _lastTimePlayedHitSound = Time.time;
            _robotSoundControl.playSoundAlt("GetHit", -1, false, false, false, false);
            _robotSoundControl.randomizeRobotCommonSoundWithPercentage("RobotElectroSound", 25, false);
        }
        
        _playerInView = true;
        
    }
    
    public void turnOnOffOilInView(bool isOn, int[] lastOilPostitonValue)
    {
        
    }
    
    /// <summary>
    /// Vision callback; it is ignored once the robot is killed.
    /// </summary>
    public void turnOnOffPlayerInView(bool isOn)
    {
        if (_robotControl.killed)
        {
            return;
        }
     
        if (!isOn)
        {
            if (_playerInView)
            {
                // Only a real change from in view to out of view resets the pre-shoot delay.
                _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT01[GamePlay.Enemy.getMyIDInArray(_myID)];
            }
            _playerInView = false;
            switchFire(false);
        }
        else if (!_playerInView)
        {
            // A detection is counted only on entering view, and the spot sound is re-armed for
            // asyncUpdate.
            JSCallControl.statistics.enemiesStatistic[2].detected_player++;

            _waitForViewStatusChange = false;
            StartCoroutine("onPlayerSpottedCoroutine",0f);
        }
        else
        {
            // If the player is already in view, the coroutine runs again without counting a
            // detection.
            StartCoroutine("onPlayerSpottedCoroutine",  0f);
        }
    }


    /// <summary>
    /// Same as turnOnOffPlayerInView(false), but without the killed check.
    /// </summary>
    public void turnOffPlayerInView()
    {
        if (_playerInView)
        {
            _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT01[GamePlay.Enemy.getMyIDInArray(_myID)];

        }
        _playerInView = false;
        switchFire(false);
    }

   
    /// <summary>
    /// Marks the player in view only if the grid reservation manager lets this robot hold its
    /// rounded tile on its level; otherwise the call does nothing. A positive delay first turns on
    /// the animation control's reaction phase for that long. The callers shown pass 0, so the
    /// reaction flag is only switched off.
    /// </summary>
    private IEnumerator onPlayerSpottedCoroutine(float delay=0f)
    {

        bool reationTimeIsOn = false;
        if (_gridReserviationManagerMy.cheackIfIMayFillTileWithMe(_myID, MathTools.getRoundedInt(transform.position.x), MathTools.getRoundedInt(transform.position.z), _mbInteractiveObject.getLevel(), this.gameObject, false))
        {
            if (delay>0f)
            {
                reationTimeIsOn = true;
                _robot01AnimationControl.onPlayerSpotted(true);
            }
            
            yield return new WaitForSeconds(delay);

            

            _robot01AnimationControl.onPlayerSpotted(false);
            _playerInView = true;
        }
    }

    public void onEscapingNPCSpotted()
    {
        _robotSoundControl.playOrStopSound("npcSpotted", true, 1f);
    }


    /// <summary>
    /// The mode depends on PROJECTILE_LOGIC_UNBLOCKED. When unblocked, isOn true drives an interval
    /// timer that spawns projectiles. When blocked, isOn switches a continuous beam's particles
    /// and, with dynamic lights on, its light.
    /// </summary>
    public void switchFire(bool isOn)
    {
        if (isOn)
        {
            if (GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED)
            {
                // With an interval of 0.8 and factor 1, a shot comes every 0.8 s of firing
                // updates. The timer runs only while isOn is true and keeps its value while firing
                // is off.
                _countTimeToNextShoot -= Time.deltaTime * _robot01AnimationControl.getAttackSpeedFactor();
                if (_countTimeToNextShoot <= 0f)
                {
                    if (_mayCountStatisticsHit)
                    {
                        JSCallControl.statistics.enemiesStatistic[2].hit += 1;
                        _mayCountStatisticsHit = false;
                    }
                    _countTimeToNextShoot = GamePlay.Enemy.ROBOT01_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];
                    produceBulletProjectile();
                }
            }
        }
        if (GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED == false)
        {
            if (isOn && _mayCountStatisticsHit)
            {
                JSCallControl.statistics.enemiesStatistic[2].hit += 1;
                _mayCountStatisticsHit = false;
            }
            // In beam mode the hit counter is re-armed only when firing stops while no menu is
            // open.
            if (!isOn && !GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
            {
                _mayCountStatisticsHit = true;
            }
        }
        if (GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED == false)
        {
            fireBeamIsOn = fireBeamParticleRenderer.enabled = isOn;
            if (GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON)
            {
                _fireBeamLight.enabled = isOn;
            }
        }
        
    }

    private void produceBulletProjectile()
    {
        // No shot is made while hit, movement-blocked or stunned. The interval timer has already
        // been reset by then, so the next try waits a full interval.
        if (_robotAnimationControl.isGettingHit())
        {
            return;
        }
        if (_blockMoveForSeconds)
        {
            return;
        }
        if (_robotControl.stunTime > 0)
        {
            return;
        }
        _robotSoundControl.playSoundAlt("ProjectileAttack", -1, false, true, false, false);
        _robot01AnimationControl.animateGuns();
        if (myMuzzle != null)
        {
            myMuzzle.transform.position = _fireBeamSpawnPoint.transform.position;
            myMuzzle.transform.rotation = transform.rotation;
            myMuzzle.particleEmitter.Emit();
        }

        // Bullets come from the factory by prefab id, and a ProjectileBehaviour is added if the
        // object lacks one.
        _projectileInstant = GameObjectFactory.getGameObject(PrefabEnum.TURRET_BULLET_PREFAB_1_ID);
        _projectileInstant.transform.position = _fireBeamSpawnPoint.transform.position;
        _projectileInstant.transform.rotation = transform.rotation;
        ProjectileBehaviour projectileBehaviour = _projectileInstant.GetComponent<ProjectileBehaviour>();
        if (projectileBehaviour == null)
        {
            projectileBehaviour = _projectileInstant.AddComponent<ProjectileBehaviour>();
        }
        ProjectileBehaviourConfig config = new ProjectileBehaviourConfig();
        // Damage is the robot's fire power times its attack-power factor for this id.
        config.power = GamePlay.Enemy.ROBOT01FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)] * GamePlay.Enemy.ROBOT_01_ATTACK_POWER_FOR_GET_HIT[GamePlay.Enemy.getMyIDInArray(_myID)];
        config.impactType = ProjectileImpactBehaviourType.ROBOT;
        config.maxRange = 50f;
        config.owner = gameObject;
        // Fixed collision layer mask, passed through to the projectile.
        config.layer = 109167361;
        projectileBehaviour.init(new RobotSelfProjectileBehaviour(config, projectileBehaviour));
        // Aimed at the player at spawn-point height, so the shot flies level.
        _projectileInstant.transform.LookAt(new Vector3(_player.transform.position.x, _fireBeamSpawnPoint.transform.position.y, _player.transform.position.z));
        // In its default mode, AddForce changes velocity by force × fixedDeltaTime / mass over one
        // step, so the 0.05 / fixedDeltaTime factor makes the kick independent of the physics
        // step. With fixedDeltaTime 0.02 the factor is 2.5, and the velocity gained is speed ×
        // 0.05 / mass.
        _projectileInstant.rigidbody.AddForce(_projectileInstant.transform.forward * GamePlay.Enemy.ROBOT_01_PROJECTILE_SPEED[GamePlay.Enemy.getMyIDInArray(_myID)] * (0.05f / Time.fixedDeltaTime));
        // Registered so pausing can freeze the projectile.
        _pausablesContainer.appendObject(_projectileInstant);
    }


    /// <summary>
    /// Beam damage per call is deltaTime × fire power, drained from the level's resources. The call
    /// does nothing in god-mode revive or projectile mode, and a TakeDamage result of true is
    /// counted as a kill in the statistics.
    /// </summary>
    private void decreaseResources(float multiplyedBy=1f)
    {
        if (GameGlobalVariables.Cheats.GOD_MODE_REVIVE)
        {
            return;
        }
        if (GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED)
        {
            return;
        }

        float lFinalDamageValue = Time.deltaTime * GamePlay.Enemy.ROBOT01FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)];

        JSCallControl.statistics.enemiesStatistic[2].energy_drained += lFinalDamageValue;

        if (GameGlobalVariables.LevelStats.TakeDamage(lFinalDamageValue))
        {
            JSCallControl.statistics.enemiesStatistic[2].killed++;
        }
        _gameStatsManager.onHIT();
    }

    public void setTheTargetForFire(Transform target)
    {
        _lightnigBolt.target = target;
    }

    /// <summary>
    /// True only if the lightning bolt aims at exactly this transform.
    /// </summary>
    public bool checkIfTargetIsMe(Transform target)
    {
        if (_lightnigBolt.target == target)
        {
            return true;
        }

        return false;
    }

    

    /// <summary>
    /// Marks the robot killed at once, so asyncUpdate and the vision callback stop acting, and
    /// removes it 0.75 s later.
    /// </summary>
    public void onKilled(bool fromExplosive)
    {
      
        _robotControl.killed = true;
       
        addElectricityDependsOnRobotType();
        StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
    }

    protected override IEnumerator waitForSecondsBeforeDestory(float delay)
    {
        yield return new WaitForSeconds(delay);

        int roundedXPos = MathTools.getRoundedInt(transform.position.x);
        int roundedZPos = MathTools.getRoundedInt(transform.position.z);
        // Writes id 0 to the robot's rounded tile on its level before the object is destroyed.
        _gridReservationManager.fillTileWithMe(0, roundedXPos, roundedZPos, _mbInteractiveObject.getLevel(), this.gameObject, false);

        float lLootValue = GamePlay.Enemy.ROBOT01_ENERGY_DROP[GamePlay.Enemy.getMyIDInArray(_myID)];
        // Loot drops only for a positive energy value.
        if (lLootValue > 0)
        {
            _lootControl.generateLootInMyPosition(transform.position,_mbInteractiveObject.getLevel(), lLootValue);
        }

        JSCallControl.statistics.enemiesStatistic[2].overcharged++;
        Main.getInstance().decreaseObjectives(Main.ObjectiveType.ROBOT);
        _mbInteractiveObject.interactiveObject.unRegister();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Scout alarm. It is ignored when the gun root can't turn to the player, the player is already
    /// in view, or the player is on another floor. Otherwise the animation control tracks the scout
    /// and the player counts as in view.
    /// </summary>
    public void startAlarmOnPosition(Transform alarmingScoutTransform)
    {
        if (_robot01gunRootAutoRotate.canRotateToTarget(_player.transform.position) == false)
        {
            return;
        }
        if (_playerInView== true)
        {
            return;
        }
        if (_mbInteractiveObject.getLevel() != _playerGridControl.playerPosition[2])
        {
           
            return;
        }
        
        _robot01AnimationControl.iAmAlarmed=true;
        _robot01AnimationControl.alarmingScoutTransform = alarmingScoutTransform; 
        onAlarmStarted();
    }

    public void stopAlarm()
    {
        // Only the flag is cleared; alarmingScoutTransform keeps its value.
        _robot01AnimationControl.iAmAlarmed = false;
    }

    private void onAlarmStarted()
    {
        _playerInView = true;
    }

    public void stopHybrid()
    {
        switchFire(false);
    }

    /// <summary>
    /// Reads a field, while isAlarmed below asks the line-of-sight object.
    /// </summary>
    public bool amIAlarmed()
    {
        return iAmAlarmed;
    }

    public bool isSeeingPlayer()
    {
        return _robotLineOfSightObject.isSeeingPlayer();
    }

    public bool isAlarmed()
    {
        return _robotLineOfSightObject.isAlarmed();
    }

	public bool isEscapingFromPlayer() {
		return false;
	}
}
