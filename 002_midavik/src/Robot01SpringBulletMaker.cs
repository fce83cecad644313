/*
 * Runs one spring robot's ranged attack. The async enemy controller calls asyncUpdate, which
 * checks range and line of sight, switches the animation state between idle, walking and
 * attacking, and counts down a per-robot delay before it calls switchFire. switchFire works in one
 * of two modes, chosen by the global PROJECTILE_LOGIC_UNBLOCKED flag. In projectile mode it fires
 * pooled bullets at a fixed interval. Otherwise it toggles a particle and light fire beam aimed at
 * the player. View state can also be forced from outside, through turnOnOffPlayerInView,
 * playerIsShootingMe and startAlarmOnPosition, and death runs a delayed cleanup that drops loot
 * and unregisters the robot.
 */
using UnityEngine;
using System.Collections;

public class Robot01SpringBulletMaker : IRobotControl, IRobotBulletMaker
{
    /// <summary>
    /// Muzzle-flash object created in Awake and parented to the fire beam spawn point; moved to the
    /// spawn point and emitted on every shot.
    /// </summary>
    private GameObject myMuzzle;
    [HideInInspector]
    public bool iMayBeShoot;

    private GameObject _fireBeamSpawnPoint;
    private ParticleRenderer fireBeamParticleRenderer;
    private LightningBolt _lightnigBolt;
    private Light _fireBeamLight;
    [HideInInspector]
    public bool fireBeamIsOn;
    private Material _fireMaterial;

    private GameObject _player;
    private Robot01SpringAnimationControl _robot01SpringAnimationControl;
    private float _distanceToPlayer;
    private bool _playerInView;
    [HideInInspector]
    public bool iAmHidden = true;
    private bool _waitForViewStatusChange;
    /// <summary>
    /// Seconds of in-range sight left before firing may start. Each pass in range subtracts
    /// Time.deltaTime times the attack speed factor. It is reset to the per-robot delay whenever
    /// the player is lost or leaves range.
    /// </summary>
    private float _countDownBeforeMayShoot;

    private GameObject _projectileInstant;
    /// <summary>
    /// Starts at 0, so the first switchFire(true) in projectile mode fires at once. After that it
    /// is refilled with the attack interval on each shot.
    /// </summary>
    private float _countTimeToNextShoot;

    /// <summary>
    /// Pairs asyncUpdate with the line-of-sight update for this object. The same instance is used
    /// to register, prioritise, deprioritise and clean up, so it must not be replaced.
    /// </summary>
    private AsyncEnemyCallsController.BinderLosAndPathFindingFunc _binderLosAndPathFinding;


    // PAUSE FUNCTION
    protected IPausableObjectsContainer _pausablesContainer;

    /// <summary>
    /// Makes the hit statistic count once per stretch of firing. It is cleared when fire starts and
    /// set again only when beam mode switches fire off outside a menu.
    /// </summary>
    bool _mayCountStatisticsHit = true;

    void Awake()
    { 

        // Runs before the binder is built, because the binder reads _robotLineOfSightObject.
        initBase();

        _asyncEnemyCallsController = AsyncEnemyCallsController.getInstance();
        _binderLosAndPathFinding = new AsyncEnemyCallsController.BinderLosAndPathFindingFunc( asyncUpdate, _robotLineOfSightObject.updateLoS, this.gameObject); 
        _asyncEnemyCallsController.addFunc( _binderLosAndPathFinding );

        _fireMaterial = Resources.Load("Materials/LightningsMaterials/FireLightning Mat") as Material;
        _gameStatsManager = GameStatsManager.getInstance();

        _levelGridControl = LevelGridControl.getInstance();
        _robotSoundControl = GetComponent<RobotSoundControl>();

        // The beam effect, light, lightning bolt and muzzle all hang off the child named
        // FireBeamSpawnPoint, and bullets spawn at its position.
        _fireBeamSpawnPoint = RecursionTools.findChildOfNameOfType<Transform>(
                                    this.gameObject, "FireBeamSpawnPoint", false ).gameObject;
        fireBeamParticleRenderer = _fireBeamSpawnPoint.GetComponent<ParticleRenderer>();
        _fireBeamLight = _fireBeamSpawnPoint.GetComponent<Light>();
        _fireBeamSpawnPoint.renderer.material = _fireMaterial;

        _lightnigBolt = _fireBeamSpawnPoint.GetComponent<LightningBolt>();
        _player = Main.GetPlayer().gameObject;
        // Aims the lightning bolt at the player from the start.
        setTheTargetForFire(_player.transform);

        _robot01SpringAnimationControl = GetComponent<Robot01SpringAnimationControl>();
        // Starts far away so no stale short distance is read before the first in-view pass
        // measures it.
        _distanceToPlayer = 100;

        _robotIndexAccordingToClassName = 1;

        GameObject muzzlePrefab = PrefabRetriever.GetPrefab( "-Effects/muzzlePrefab" ) as GameObject;
        myMuzzle = GameObjectFactory.InstantiateWithDebug( muzzlePrefab) as GameObject;
        myMuzzle.transform.parent = _fireBeamSpawnPoint.transform;

        _pausablesContainer = new PausableProjectilesContainer();
    }


    // Use this for initialization
    void Start()
    {
        _mbInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();
        _myID = _mbInteractiveObject.interactiveObject.getId();

        // getMyIDInArray maps this robot's ID to an index into the per-robot tuning arrays; the
        // same lookup feeds every GamePlay.Enemy array in this class.
        _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT01_SPRING[GamePlay.Enemy.getMyIDInArray(_myID)];

        SetColliderSettings();
    }
    
    void OnDestroy()
    {
        // Any exception from clean is caught and ignored, so destruction goes on either way.
        _pausablesContainer = null;

        try
        {
            _asyncEnemyCallsController.clean( _binderLosAndPathFinding );
        }
        catch (System.Exception)
        {

        }
    }

    public bool amIGoingToTheLastSeenPlayerPosition()
    {
        return false;
    }

    public int getMyId()
    {
        return _mbInteractiveObject.interactiveObject.getId();
    }

    public bool isPlayerInMyView()
    {
        return _playerInView;
    }

    public override void setTheSettingsInRobotControl() {
        // maxHealth and score must be set before inithealthBar is called. Shield and initial
        // shield get the same value, so the robot starts at full shield.
        _robotControl.maxHealth = GamePlay.Enemy.ROBOT01_SPRING_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray( _mbInteractiveObject.interactiveObject.getId())];
        _robotControl.scoreForThisElement = GamePlay.Score.SCORE_ON_ROBOT01_SPRING_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_mbInteractiveObject.interactiveObject.getId())];
        _robotControl.inithealthBar();

        _robotControl.shield = _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_01_SPRING_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_mbInteractiveObject.interactiveObject.getId())];
        _robotControl.maxShieldValue = GamePlay.Enemy.ROBOT_01_SPRING_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_mbInteractiveObject.interactiveObject.getId())];
    }

    public void asyncUpdate()
    {
        // A dead robot only makes sure the beam is off and does nothing else.
        if (_robotControl.killed)
        { // Collider should be disabled now.
            switchFire(false);
            return;
        }

        // While any menu is open the robot goes idle and stops firing. If it was attacking, its
        // priority registration is dropped so that add and remove stay paired.
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            switchFire(false);
            if (_robot01SpringAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.ATTACKING)
            {
                _asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFinding);
            }
            _robot01SpringAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            return;
        }

        // Sight gained here is applied by a coroutine after its wait, so on first sighting this
        // pass still reads _playerInView as false. Sight lost here is cleared at once.
        cheackIfPlayerInView();

        if (_playerInView)
        {


            // Being on a different grid level stops fire, clears the view flag and ends this pass
            // as if the player were out of view.
            if (_mbInteractiveObject.interactiveObject.getLevel() != _playerGridControl.playerPosition[2])
            {
                switchFire(false);
                _playerInView = false;
                if (_robot01SpringAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.ATTACKING)
                {
                    _asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFinding);
                }
                _robot01SpringAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
                return;
            }
            // The first pass after a new sighting plays the hostile-spot sound once. It also plays
            // the weapon-activation sound if the player is already in range. The flag set here
            // blocks both until sight is regained through a path that clears it.
            _distanceToPlayer = Vector3.Distance(transform.position, _player.transform.position);
            if (!_waitForViewStatusChange)
            {
                _robotSoundControl.playSoundAlt("RobotOnHostileSpot", -1, false, false, false, false);

                _waitForViewStatusChange = true;
                if (_distanceToPlayer <= GamePlay.Enemy.ROBOT01_SPRING_START_SHOOTING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)])
                {
                    _robotSoundControl.playOrStopSound("activateWeapon", true, 1f);
                }
            }

            // Priority is added only on the transition into ATTACKING and removed only on the way
            // out, so the controller never sees duplicate adds. Example: delay 1.0, factor 1,
            // deltaTime 0.02 gives about 50 passes before switchFire(true).
            if (_distanceToPlayer <= GamePlay.Enemy.ROBOT01_SPRING_START_SHOOTING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)])
            {
                if (_robot01SpringAnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.ATTACKING)
                {
                    _asyncEnemyCallsController.addFuncPriority(_binderLosAndPathFinding);
                }
                _robot01SpringAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.ATTACKING;
                _countDownBeforeMayShoot -= Time.deltaTime * _robot01SpringAnimationControl.getAttackSpeedFactor();
                if (_countDownBeforeMayShoot <= 0)
                {
                    switchFire(true);
                }
            }
            else
            {
                // Leaving range resets the countdown, so coming back in range waits the full delay
                // again.
                _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT01_SPRING[GamePlay.Enemy.getMyIDInArray(_myID)];
                switchFire(false);
                if( _robot01SpringAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.ATTACKING )
                {
                    _asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFinding);
                }
                _robot01SpringAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
            }
        } 
        else
        {
            // Out of view the robot walks, giving up attack priority if it held it.
            if( _robot01SpringAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.ATTACKING )
            {
                _asyncEnemyCallsController.removeFuncPriority(_binderLosAndPathFinding);
            }
            _robot01SpringAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
            switchFire(false);
        }
    }

    public override void playerIsShootingMe()
    {
        // Being shot marks the player as seen at once, without the line-of-sight check. The robot
        // also turns instantly and has a 25 percent chance of an electro sound.
        _robot01SpringAnimationControl.instantlyLookAtPlayer = true;
        _robotSoundControl.randomizeRobotCommonSoundWithPercentage("RobotElectroSound", 25, false);
        _playerInView = true;
    }


    public void turnOnOffOilInView(bool isOn, int[] lastOilPostitonValue) {
    }

    private void cheackIfPlayerInView()
    {
        // The sight ray starts from the robot's x and z at a height set by its grid level.
        // Example: level 2 gives CURRENT_LEVEL_ADD_Y + 10.18. A zero vector returned by
        // isPathBetweenObjectsClear means nothing blocks the path.
        if (Vector3.Distance(transform.position, player.position) <= GamePlay.Enemy.ROBOT01_SPRING_START_SHOOTING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)])
        {
            Vector3 middlePos = new Vector3(transform.position.x, LevelGridControl.CURRENT_LEVEL_ADD_Y + 0.18f + _mbInteractiveObject.getLevel() * 5f, transform.position.z);
            if (ScreenWorldTools.isPathBetweenObjectsClear(middlePos, player.position,14, 15, 8, 21) == Vector3.zero)
            {
                // Both branches start the spotted coroutine. Only a first sighting clears
                // _waitForViewStatusChange, which lets asyncUpdate replay the spotted sounds.
                if (!_playerInView)
                {
                    _waitForViewStatusChange = false;
                    StartCoroutine("onPlayerSpottedCoroutine", 0f);
                }
                else
                {
                    StartCoroutine("onPlayerSpottedCoroutine", 0f);
                }
            }
            else
            {
                // Losing sight while the player was seen resets the shooting delay.
                if (_playerInView)
                {
                    _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT01_SPRING[GamePlay.Enemy.getMyIDInArray(_myID)];
                }
                _playerInView = false;
                switchFire(false);
            }
        }
        else
        {
            if (_playerInView)
            {
                _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT01_SPRING[GamePlay.Enemy.getMyIDInArray(_myID)];
            }
            _playerInView = false;
            switchFire(false);
        }
    }

    public void turnOnOffPlayerInView(bool isOn)
    {
        // Toggles sight from outside. Going out of view resets the delay and stops fire; coming
        // into view counts detected_player in statistics slot 2 only on a first sighting.
        if (_robotControl.killed) /* Collider should be disabled now. */ return;
        if (!isOn)
        {
            if (_playerInView)
            {
                _countDownBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT01_SPRING[GamePlay.Enemy.getMyIDInArray(_myID)];
            }
            _playerInView = false;
            switchFire(false);
        }
        else
        {
            if (!_playerInView)
            {
                JSCallControl.statistics.enemiesStatistic[2].detected_player++;
                _waitForViewStatusChange = false;
                StartCoroutine("onPlayerSpottedCoroutine", 0f);
            }
            else
            {
                StartCoroutine("onPlayerSpottedCoroutine", 0f);
            }
        }
    }

    /// <summary>
    /// The delay default is 0. Only a positive delay starts the spotted reaction animation. After
    /// the wait the reaction is cleared and the player is marked as in view.
    /// </summary>
    IEnumerator onPlayerSpottedCoroutine(float delay = 0)
    {
        bool reationTimeIsOn = false;
        if (delay > 0)
        {
            reationTimeIsOn = true;
            _robot01SpringAnimationControl.onPlayerSpotted(true);
        }
        yield return new WaitForSeconds(delay);
        _robot01SpringAnimationControl.onPlayerSpotted(false);
        _playerInView = true;
    }


    public void onEscapingNPCSpotted()
    {
        _robotSoundControl.playOrStopSound("npcSpotted", true, 1f);
    }

    public void switchFire(bool isOn)
    {

        // Projectile mode: each call counts down by deltaTime times the attack speed factor, and
        // at zero or below it refills the interval and fires one bullet. Example: interval 1.0,
        // factor 2, deltaTime 0.02 fires every 25 calls.
        if (isOn)
        {
            if (GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED)
            {

                _countTimeToNextShoot -= Time.deltaTime * _robot01SpringAnimationControl.getAttackSpeedFactor();
                if (_countTimeToNextShoot <= 0)
                {
                    if (_mayCountStatisticsHit)
                    {
                        JSCallControl.statistics.enemiesStatistic[2].hit += 1;
                        _mayCountStatisticsHit = false;
                    }
                    _countTimeToNextShoot = GamePlay.Enemy.ROBOT01_SPRING_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];
                    produceBulletProjectile();
                }
            }
        }
        // Beam mode: the hit statistic counts once per firing stretch. It is re-armed only by a
        // switch-off made while no menu is open, so closing fire because a menu opened does not
        // re-arm it.
        if (!GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED)
        {
            if (isOn && _mayCountStatisticsHit)
            {
                JSCallControl.statistics.enemiesStatistic[2].hit += 1;
                _mayCountStatisticsHit = false;
            }
            if (!isOn && !GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
            {
                _mayCountStatisticsHit = true;
            }
        }

        if (!GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED)
        {
            // fireBeamIsOn mirrors the particle renderer's state. The light follows only when
            // dynamic lights are enabled; otherwise it is left as it was.
            fireBeamIsOn = fireBeamParticleRenderer.enabled = isOn;
            if (GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON)
            {
                _fireBeamLight.enabled = isOn;
            }
        }
    }

    private void produceBulletProjectile()
    {
        // The interval was already refilled in switchFire, so a stunned robot skips this shot and
        // waits a whole interval for the next one.
        if (_robotControl.stunTime > 0) { return; }

        _robotSoundControl.playSoundAlt("ProjectileAttack", -1, false, true, false, false);

        _robot01SpringAnimationControl.animateGuns();

        if (myMuzzle != null)
        {
            myMuzzle.transform.position = _fireBeamSpawnPoint.transform.position;
            myMuzzle.transform.rotation = transform.rotation;
            myMuzzle.particleEmitter.Emit();
        }


        // The object may already carry a ProjectileBehaviour; one is added only when it is
        // missing.
        _projectileInstant = GameObjectFactory.getGameObject(PrefabEnum.TURRET_BULLET_PREFAB_1_ID, true);

        _projectileInstant.transform.position = _fireBeamSpawnPoint.transform.position;
        _projectileInstant.transform.rotation = transform.rotation;
        ProjectileBehaviour projectileBehaviour = _projectileInstant.GetComponent<ProjectileBehaviour>();
        if (projectileBehaviour == null)
        {
            projectileBehaviour = _projectileInstant.AddComponent<ProjectileBehaviour>();
        }

        ProjectileBehaviourConfig config = new ProjectileBehaviourConfig();

        // Damage is the per-robot firepower times the per-robot get-hit attack power.
        config.power = GamePlay.Enemy.ROBOT01_SPRING_FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)] * GamePlay.Enemy.ROBOT_01_SPRING_ATTACK_POWER_FOR_GET_HIT[GamePlay.Enemy.getMyIDInArray(_myID)];
        config.impactType = ProjectileImpactBehaviourType.ROBOT;
        config.maxRange = 50;
        config.owner = gameObject;
        config.layer = 109167361;
        projectileBehaviour.init(new RobotSelfProjectileBehaviour(config, projectileBehaviour));
        // The bullet is aimed at the player's x and z but at the spawn point's height, so it flies
        // level. This overrides the robot rotation set just above.
        _projectileInstant.transform.LookAt(new Vector3(_player.transform.position.x, _fireBeamSpawnPoint.transform.position.y, _player.transform.position.z));
        // Example: at a fixed step of 0.02 the projectile power is multiplied by 2.5; at 0.05 it
        // is multiplied by 1.
        _projectileInstant.rigidbody.AddForce(_projectileInstant.transform.forward * GamePlay.Enemy.ROBOT01_SPRING_PROJECTILE_POWER[GamePlay.Enemy.getMyIDInArray(_myID)]* (0.05f/Time.fixedDeltaTime ));
// multiplying by (factor)/Time.fixedDeltaTime keeps the force effect when the fixed time step changes.



        _pausablesContainer.appendObject(_projectileInstant);


    }

    /// <summary>
    /// Beam-mode drain: each call takes deltaTime times the firepower from the level's energy and
    /// adds it to the drained statistic. It counts a kill when TakeDamage reports one, and does
    /// nothing in projectile mode or with god-mode revive.
    /// </summary>
    private void decreaseResources(float multiplyedBy = 1)
    {
        if (GameGlobalVariables.Cheats.GOD_MODE_REVIVE) { return; }
        if (GameGlobalVariables.Projectile.PROJECTILE_LOGIC_UNBLOCKED) { return; }
        float leakage = Time.deltaTime * GamePlay.Enemy.ROBOT01_SPRING_FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)];
        JSCallControl.statistics.enemiesStatistic[2].energy_drained += leakage;
        if (GameGlobalVariables.LevelStats.TakeDamage(leakage, true))
        {
            JSCallControl.statistics.enemiesStatistic[2].killed++;
        }
    }

    public void setTheTargetForFire(Transform target)
    {
        _lightnigBolt.target = target;
    }

    /// <summary>
    /// Returns true only when the given transform is the lightning bolt's current target.
    /// </summary>
    public bool checkIfTargetIsMe(Transform target)
    {
            if (_lightnigBolt.target == target)
            {
                return true;
            }

        return false;
    }

    public void onKilled(bool fromExplosive) {
        addElectricityDependsOnRobotType();
        // Cleanup starts 0.75 seconds after the kill.
        StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
    }

	override protected IEnumerator waitForSecondsBeforeDestory( float delay ) {

		yield return new WaitForSeconds( delay );

        // Position x and z are rounded to tile coordinates, and fillTileWithMe is called with 0
        // for that tile on the robot's level.
        int x = MathTools.getRoundedInt(this.transform.position.x);
        int y = MathTools.getRoundedInt(this.transform.position.z);

        _gridReservationManager.fillTileWithMe(0, x, y, _mbInteractiveObject.getLevel(), gameObject, false);

        float lLootValue = GamePlay.Enemy.ROBOT01_SPRING_ENERGY_DROP[GamePlay.Enemy.getMyIDInArray(_myID)];

            // Loot is spawned only for a positive per-robot energy drop.
            if (lLootValue > 0)
            {

            _lootControl.generateLootInMyPosition(
                                                    transform.position, 
                                                    _mbInteractiveObject.getLevel(), 
                                                    lLootValue,
                                                    false);
            }

        JSCallControl.statistics.enemiesStatistic[2].overcharged++;

        Main.getInstance().decreaseObjectives(Main.ObjectiveType.ROBOT);
        // The object is unregistered before the GameObject is destroyed.
        _mbInteractiveObject.interactiveObject.unRegister();
		Destroy(gameObject);

	}

    public void startAlarmOnPosition(Transform alarmingScoutTransform)
    {
        // A robot that already sees the player ignores alarms. Otherwise it passes the alarming
        // scout to the animation control and marks the player as in view.
        if (_playerInView) { return; }
        Debug.Log( "startAlarmOnPosition: " + this.gameObject);
        _robot01SpringAnimationControl.iAmAlarmed = true ;
        _robot01SpringAnimationControl.alarmingScoutTransform = alarmingScoutTransform;
        onAlarmStarted();
    }

    public void stopAlarm()
    {
        _robot01SpringAnimationControl.iAmAlarmed = false;
    }

    void onAlarmStarted()
    {
        _playerInView = true;
    }

    public void stopHybrid()
    {
        switchFire(false);
    }

    /// <summary>
    /// Reads the inherited iAmAlarmed field, whereas isAlarmed asks the line-of-sight object.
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
    public bool isEscapingFromPlayer()
    {
        return false;
    }
}
