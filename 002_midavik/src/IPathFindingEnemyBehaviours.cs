/*
 * Drives a path-finding robot's patrol and attack decisions. The constructor fixes one attack
 * routine from the enemy type and caches the robot's components, the player transform and the
 * ground level. turnOnOffPlayerInView starts or drops spotting, and hits go through
 * playerIsShootingMe and handleBehaviourAfterGettingHit. Per-tick callers choose
 * updatePositionsPatrol or updatePositionsToPlayer. The attack routines share
 * _lastTimeSeeingPlayer and the last-seen player tile kept on the robot control, and return the
 * robot to patrolling 15 seconds after the last sighting. Movement is requested through
 * runToVector3Position, and its outcome is written as the animation state: WALKING, CHASING,
 * ATTACKING or IDLE.
 */
using System.Collections.Generic;
using FAssert;
using static GamePlay.Enemy;
using UnityEngine;

public class IPathFindingEnemyBehaviours
{
    /// <summary>
    /// Selects which attack routine getActionAccordingToType binds at construction.
    /// </summary>
    public enum TypeOfEnemy
    {
        ONLY_MELEE,
        ONLY_RANGE_WEAPON,
        MELEE_AND_RANGE_WEAPON
    }

    /// <summary>
    /// Written only through setState by the patrol and attack routines; nothing in this class reads
    /// it back.
    /// </summary>
    public enum HybridState
    {
        ATTACK_KNOW_WHERE_PLAYER_IS,
        ATTACK_DONT_KNOW_WHERE_PLAYER_IS,
        PATROLLING
    }

    /// <summary>
    /// Signature of the attack routine picked by enemy type and run by updatePositionsToPlayer.
    /// </summary>
    public delegate void ActionOnAttackAccordingToTypeOfHybrid();

    /// <summary>
    /// Matches handleBehaviourAfterGettingHit, which the constructor stores in
    /// actionOnGettingHitAferLift.
    /// </summary>
    public delegate void ActionOnGettingHitIncludingStunTime(bool pIsScheduled = false);

    public EnemyInternalSettings enemyInternalSettings;

    public HybridState currentState;
    protected IInternalBulletMaker _internalBulletMaker;
    protected MBInteractiveObject _mbInteractive;
    protected IRobotControl _iRobotControl;
    protected IRobotAnimationControl _robotAnimationControl;
    protected Int2 _lastNode;
    protected GridControl _playerGridControl;
    protected Transform _player;

    protected RobotLineOfSightObject _robotLineOfSight;

    protected TypeOfEnemy _typeOfEnemy;
    protected GroundLevel _groundLevel;

    /// <summary>
    /// Time.time of the last sighting; the attack routines keep searching until 15 seconds past it.
    /// </summary>
    protected float _lastTimeSeeingPlayer;
    protected HybrydGroupBinder _groupBinder;
    /// <summary>
    /// Set by setNoAttackType; the attack routines then idle in range instead of entering
    /// ATTACKING.
    /// </summary>
    protected bool _iDontHaveAttack;
    protected ActionOnAttackAccordingToTypeOfHybrid _actionOnAttackAccordingToTypeOfHybrid;

    /// <summary>
    /// Preset to handleBehaviourAfterGettingHit so a hit reaction deferred while the robot was
    /// being lifted can be replayed; calling it with true runs only if playerIsShootingMe scheduled
    /// one.
    /// </summary>
    public ActionOnGettingHitIncludingStunTime actionOnGettingHitAferLift;
    /// <summary>
    /// Set when a hit arrives during BEING_LIFTED; cleared by every handleBehaviourAfterGettingHit
    /// call on a robot that is not killed.
    /// </summary>
    protected bool _isBehaviourAfterGettingHitInSchedule;
    /// <summary>
    /// Seconds the current melee-or-range choice is held; it starts at 1 and is re-rolled between
    /// 0.2 and 0.55 after each decision.
    /// </summary>
    private float _waitUntillChangeDecisionShouldBeMade = 1f;
    /// <summary>
    /// Current choice of attackMeleeAndRangeWeapon, where true means melee; it starts true, so
    /// melee is used until the first decision.
    /// </summary>
    private bool _isMeleeOptional = true;
    /// <summary>
    /// Limits the lose-sight sound to one play per loss; cleared whenever a chase starts again.
    /// </summary>
    private bool _lostPlayerSoundPlayed;
    /// <summary>
    /// Index into patrolPath of the waypoint being walked to.
    /// </summary>
    protected int _currentWayPointNr;
    /// <summary>
    /// Time of the last melee-or-range decision; it starts at 0, so no new choice is made before
    /// Time.time passes 1 second.
    /// </summary>
    private float _initTime;

    public IPathFindingEnemyBehaviours(GameObject pRobotRoot, TypeOfEnemy pTypeOfEnemy,
        EnemyInternalSettings pEnemyInternalStatistic)
    {
        currentState = HybridState.PATROLLING;
        enemyInternalSettings = pEnemyInternalStatistic;
        _typeOfEnemy = pTypeOfEnemy;
        // The routine is fixed here; only the updatePositionsToPlayer overload that takes a type
        // runs a different one.
        _actionOnAttackAccordingToTypeOfHybrid = getActionAccordingToType(_typeOfEnemy);
        actionOnGettingHitAferLift = handleBehaviourAfterGettingHit;
        // The root must carry these components, because the bullet maker lookup is chained without
        // a null check.
        _internalBulletMaker = pRobotRoot.GetComponent<IRobotBulletMakerInternal_mb>().getInternalBulletMaker();
        _mbInteractive = pRobotRoot.GetComponent<MBInteractiveObject>();
        _iRobotControl = pRobotRoot.GetComponent<IRobotControl>();
        _robotAnimationControl = pRobotRoot.GetComponent<IRobotAnimationControl>();
        _playerGridControl = GridControl.getInstance();
        _player = Main.GetPlayer().transform;
        // The ground level is picked by the robot's level number and is later used for waypoint
        // grid values.
        _groundLevel = LevelGridControl.getInstance().getGroundLevel(_mbInteractive.getLevel());
        _groupBinder = new HybrydGroupBinder(_internalBulletMaker);
    }

    public void registerInNormalAsyncFunc()
    {
        _internalBulletMaker.registerAsNormalFunc();
    }

    public void registerInPriorityAsyncFunc()
    {
        _internalBulletMaker.registerAsPriorityFunc();
    }

    public HybrydGroupBinder getHybridGroupBinder()
    {
        return _groupBinder;
    }

    public void setNoAttackType()
    {
        _iDontHaveAttack = true;
    }

    public void resetLastTimeOfSeeingPlayer()
    {
        _lastTimeSeeingPlayer = Time.time;
    }

    private ActionOnAttackAccordingToTypeOfHybrid getActionAccordingToType(TypeOfEnemy pType)
    {
        switch (pType)
        {
            case TypeOfEnemy.ONLY_MELEE:
                return attackOnlyMelee;
            case TypeOfEnemy.ONLY_RANGE_WEAPON:
                return attackOnlyRange;
            case TypeOfEnemy.MELEE_AND_RANGE_WEAPON:
                return attackMeleeAndRangeWeapon;
        }
        return attackMeleeAndRangeWeapon;
    }

    public virtual void turnOnOffPlayerInView(bool isOn)
    {
        if (_internalBulletMaker.robotControl.killed
            || (_internalBulletMaker.robotControl.stunTime > 0.0f
                && _internalBulletMaker.robotControl.blockStunForSec <= 0.0f))
            return;
        if (!isOn)
        {
            if (_internalBulletMaker.playerInView)
            {
                // When sight is lost, the shot countdown is re-armed with the configured delay.
                // The last position is then remembered and shared with the patrol before the robot
                // is sent there.
                _internalBulletMaker.bulletMaker._countDownBeforeMayShoot = enemyInternalSettings.delayBeforeMayShoot;

                _internalBulletMaker.iRobotControl.rememberTheLastPlayerPosition();
                _iRobotControl.spreadInfoAboutPlayerPositionToMyPatrol(_iRobotControl._lastSeenPlayerPosition);
                _internalBulletMaker.iRobotControl.goToTheLastSeenPlayerPosition = true;
            }
            _internalBulletMaker.playerInView = false;
        }
        else
        {
            // Shares _lastSeenPlayerPosition as it stands, because this method does not refresh it
            // from the player.
            _iRobotControl.spreadInfoAboutPlayerPositionToMyPatrol(_iRobotControl._lastSeenPlayerPosition);
            if (!_internalBulletMaker.playerInView)
            {
                // The counter callback is optional and fires only on the hidden-to-visible change.
                if (enemyInternalSettings.increaseDetectedPlayerCounter != null)
                    enemyInternalSettings.increaseDetectedPlayerCounter();

                _internalBulletMaker.waitForViewStatusChange = false;

                _internalBulletMaker.bulletMaker.StartCoroutine("onPlayerSpotted", 0.0f);
            }
            else
            {
                //oh its him again!
                _internalBulletMaker.bulletMaker.StartCoroutine("onPlayerSpotted", 0.0f);
            }
        }
    }

    private void fixTileRegistreringTemporary()
    {
        List<Int3> registeredTiles = _mbInteractive.interactiveObject.getCachedTakenArea();
        Debug.Log("TODO: temp fix. robot is registered on more than one tile on A * ground: " + registeredTiles[0].x +
                  " : " + registeredTiles[0].y);
        _groundLevel.removeInteractiveObject(registeredTiles[0].x, registeredTiles[0].y);
    }

    /// <summary>
    /// Runs one patrol step. The robot walks to the current waypoint until it stands on it, then
    /// advances to the next free waypoint. It refuses to step straight back onto the node it just
    /// left, and falls back to the closest empty tile when the waypoint cannot be reached.
    /// </summary>
    protected void checkAndIncrementPosition()
    {
        RobotPath robotPath = _iRobotControl.getWayPoints();

        if (_mbInteractive.interactiveObject.getCachedTakenArea().Count != 1)
            if (_mbInteractive.interactiveObject.getCachedTakenArea().Count != 1)
                Debug.Log("Error, there is no tile registered by me: " + _iRobotControl.gameObject + " : " +
                          _mbInteractive.interactiveObject.getCachedTakenArea().Count);
        // An empty taken area ends the step before index 0 is read.
        if (_mbInteractive.interactiveObject.getCachedTakenArea().Count == 0)
            return;

        // Position is taken from the first registered tile; the log above fires when the count is
        // not 1, and an empty area ends the step before index 0 is read.
        Int3 realPosition = _mbInteractive.interactiveObject.getCachedTakenArea()[0];

        // Past the end of the path, for example with an empty patrolPath and index 0, the robot
        // just idles.
        if (robotPath.patrolPath.Length <= _currentWayPointNr)
        {
            _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            return;
        }


        // Waypoints are [x, z] pairs compared with the tile's x and z. While off the waypoint and
        // able to start a run, the robot keeps walking; if the run cannot start, the step falls
        // through and advances.
        if (robotPath.patrolPath[_currentWayPointNr][0] != realPosition.x ||
            robotPath.patrolPath[_currentWayPointNr][1] != realPosition.z)
            if (
                _robotAnimationControl.runToVector3Position(
                    new Float2(robotPath.patrolPath[_currentWayPointNr][0], robotPath.patrolPath[_currentWayPointNr][1]),
                    false))
            {
                _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
                return;
            }

        // Advances cyclically for at most one lap and stops at the first waypoint whose grid value
        // is 0. Example with 3 waypoints starting at 1: if 2 is blocked and 0 is free, the index
        // becomes 0 and previousWayPoint becomes 2. If none is free, the index ends back where it
        // started.
        var i = 0;
        var previousWayPoint = _currentWayPointNr;
        while (i++ < robotPath.patrolPath.Length)
        {
            previousWayPoint = _currentWayPointNr;
            _currentWayPointNr = (++_currentWayPointNr)%robotPath.patrolPath.Length;
            if (
                _groundLevel.getLevelGridValueAtPosition(robotPath.patrolPath[_currentWayPointNr][0],
                    robotPath.patrolPath[_currentWayPointNr][1]) == 0)
                break;
        }

        // If the chosen waypoint is within one tile of the one before it and equals _lastNode, the
        // robot idles and the index rolls back instead of returning to the node it came from.
        if (isInRangeOf1Tile(robotPath.patrolPath[_currentWayPointNr], robotPath.patrolPath[previousWayPoint]))
            if (robotPath.patrolPath[_currentWayPointNr][0] == _lastNode.x &&
                robotPath.patrolPath[_currentWayPointNr][1] == _lastNode.y)
            {
                _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
                _currentWayPointNr = previousWayPoint;
                return;
            }

        // Records the waypoint passed over in this step for the back-step check of the next step.
        _lastNode.x = robotPath.patrolPath[previousWayPoint][0];
        _lastNode.y = robotPath.patrolPath[previousWayPoint][1];
        FAssert.Assert.isTrue(_robotAnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.ATTACKING);
        if (
            !_robotAnimationControl.runToVector3Position(new Float2(robotPath.patrolPath[_currentWayPointNr][0],
                robotPath.patrolPath[_currentWayPointNr][1]), false))
        {
            // A (0,0) result means findBestPosition found no empty tile, and the robot then idles.
            Float2 bestRobotPos = findBestPosition();
            if (bestRobotPos.x == 0 && bestRobotPos.y == 0)
                _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            else if (!_robotAnimationControl.runToVector3Position(bestRobotPos, false))
                _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            else
                _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
        }
        else
            _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
    }

    /// <summary>
    /// True when both coordinate differences are at most 1. For example, (3,4) and (4,5) give true,
    /// while (3,4) and (5,4) give false.
    /// </summary>
    private bool isInRangeOf1Tile(int[] pA, int[] pB)
    {
        int abs_a = (pA[0] > pB[0] ? pA[0] - pB[0] : pB[0] - pA[0]);
        int abs_b = (pA[1] > pB[1] ? pA[1] - pB[1] : pB[1] - pA[1]);
        return abs_a < 2 && abs_b < 2;
    }

    /// <summary>
    /// Asks GFTools for the empty tile closest to the current waypoint on the robot's level,
    /// passing the robot's id and object. A null answer becomes (0,0).
    /// </summary>
    private Float2 findBestPosition()
    {
        RobotPath robotPath = _iRobotControl.getWayPoints();
        int newPosX = robotPath.patrolPath[_currentWayPointNr][0], newPosZ = robotPath.patrolPath[_currentWayPointNr][1];
        int[] haveSamePosition = GFTools.findClossestEmptyTileAroundThisTile(newPosX, newPosZ, _mbInteractive.getLevel(),
            _mbInteractive.interactiveObject.getId(), _mbInteractive.gameObject);
        if (haveSamePosition == null)
            return new Float2(0, 0);
        return new Float2(haveSamePosition[0], haveSamePosition[1]);
    }

    public IInternalBulletMaker getInternalBulletMaker()
    {
        return _internalBulletMaker;
    }

    /// <summary>
    /// Being shot reveals the player: his rounded x and z become the last-seen tile and are spread
    /// to the patrol. The reaction runs now, or is scheduled while the robot is being lifted for a
    /// later actionOnGettingHitAferLift(true) call.
    /// </summary>
    public virtual void playerIsShootingMe()
    {
        _iRobotControl._lastSeenPlayerPosition[0] = Mathf.RoundToInt(_player.transform.position.x);
        _iRobotControl._lastSeenPlayerPosition[1] = Mathf.RoundToInt(_player.transform.position.z);
        _iRobotControl.spreadInfoAboutPlayerPositionToMyPatrol(_iRobotControl._lastSeenPlayerPosition);
        if (_robotAnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.BEING_LIFTED)
            handleBehaviourAfterGettingHit();
        else
            _isBehaviourAfterGettingHitInSchedule = true;
    }

    /// <summary>
    /// Turns a hit into a chase toward the last-seen tile and alarms the patrol. A scheduled call
    /// (true) proceeds only if a reaction was pending. If no path can start, nothing else changes.
    /// </summary>
    public virtual void handleBehaviourAfterGettingHit(bool pIsScheduled = false)
    {
        if (_internalBulletMaker.robotControl.killed)
            return;
        bool isScheduled = _isBehaviourAfterGettingHitInSchedule;
        _isBehaviourAfterGettingHitInSchedule = false;
        if (pIsScheduled && !isScheduled)
            return;
        if (
            !_robotAnimationControl.runToVector3Position(
                new Float2(_iRobotControl._lastSeenPlayerPosition[0], _iRobotControl._lastSeenPlayerPosition[1]), true))
            return;
        _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.CHASING;
        // Robot11Control robots also get swarmersAlarmed set and resetAgroAndMoveToPlayer called.
        if (_iRobotControl is Robot11Control)
        {
            ((Robot11Control) _iRobotControl).swarmersAlarmed = true;
            ((Robot11Control) _iRobotControl).resetAgroAndMoveToPlayer();
        }

        // Restarts the 15-second search window, then marks the robot and its patrol as alarmed.
        resetLastTimeOfSeeingPlayer();
        _iRobotControl.playerInView = true;
        _iRobotControl.patrolAlarmed = true;
        _iRobotControl.alarmMyPatrol();
    }


    private void setState(HybridState pState)
    {
        currentState = pState;
    }

    /// <summary>
    /// Patrol tick: a robot in a patrol group moves only when the group binder's own step returns
    /// true, while a lone robot steps on every call.
    /// </summary>
    public virtual void updatePositionsPatrol()
    {
        setState(HybridState.PATROLLING);
        if (_groupBinder.isInPatrol())
        {
            if (_groupBinder.checkAndIncrementPosition())
                checkAndIncrementPosition();
        }
        else
            checkAndIncrementPosition();
    }

    public virtual void updatePositionsToPlayer()
    {
        _actionOnAttackAccordingToTypeOfHybrid();
    }

    /// <summary>
    /// Runs the routine for the given type for this call only; the stored routine is unchanged.
    /// </summary>
    public virtual void updatePositionsToPlayer(TypeOfEnemy pTypeOfEnemy)
    {
        getActionAccordingToType(pTypeOfEnemy)();
    }

    /// <summary>
    /// Chooses melee or range per decision window. Melee wins on an even roll of 0–99 (50 of 100
    /// values), or when the distance minus a random margin drops below 0. The margin is drawn from
    /// 0 up to a bound between 0.1 and 4. Example: distance 2 and margin 3 give -1, so melee.
    /// </summary>
    protected void attackMeleeAndRangeWeapon()
    {
        bool shouldChangeDecisionAndChoose = Time.time - _initTime > _waitUntillChangeDecisionShouldBeMade;

        if (shouldChangeDecisionAndChoose)
        {
            _isMeleeOptional = (Random.Range(0, 100)%2 == 0);
            _isMeleeOptional = _isMeleeOptional ||
                               (Vector3.Distance(_player.position, _robotAnimationControl.transform.position) -
                                Random.Range(0, Random.Range(0.1f, 4f)) < 0f);
            _waitUntillChangeDecisionShouldBeMade = (Random.Range(0.2f, 0.55f));
            _initTime = Time.time;
        }

        if (_isMeleeOptional)
            attackOnlyMelee();
        else
            attackOnlyRange();
    }

    /// <summary>
    /// The target is flattened to the robot's height so the turn stays horizontal; both the
    /// animation control and the transform are pointed at it.
    /// </summary>
    private void lookAtPlayer()
    {
        Vector3 targetPos = _player.position;
        targetPos.y = _iRobotControl.transform.position.y;
        _robotAnimationControl.setProperLookAt(targetPos);
        _iRobotControl.transform.LookAt(targetPos);
    }

    /// <summary>
    /// Range-attack tick. Without sight, the robot heads for the player and, 15 seconds after the
    /// last sighting, drops its alarm flags and returns to patrolling. With sight it records the
    /// player's tile and time, then shoots within startShootingDistance or chases when outside it.
    /// </summary>
    protected void attackOnlyRange()
    {
        if (!_internalBulletMaker.robotLineOfSightObject.isSeeingPlayer())
        {
            setState(HybridState.ATTACK_DONT_KNOW_WHERE_PLAYER_IS);
            // Within 7.5 units and under 2.5 seconds of the last sighting, the last-seen tile is
            // refreshed from the player's real position.
            bool shouldRememberLastPlayerPosition = isAfterAttackAndShouldRememberLastPositionOfPlayer();
            gotoPlayerOnBeingAlarmed(!shouldRememberLastPlayerPosition);
            // Example: last sighting at 10 s and now 24 s gives 25 > 24, so searching continues;
            // at 26 s the alarm is dropped.
            if (_lastTimeSeeingPlayer + 15.0f > Time.time)
                return;
            setState(HybridState.PATROLLING);
            _iRobotControl.patrolAlarmed = false;
            _iRobotControl.playerInView = false;
            _iRobotControl.iAmAlarmed = false;
            return;
        }
        setState(HybridState.ATTACK_KNOW_WHERE_PLAYER_IS);
        _iRobotControl._lastSeenPlayerPosition[0] = Mathf.RoundToInt(_player.transform.position.x);
        _iRobotControl._lastSeenPlayerPosition[1] = Mathf.RoundToInt(_player.transform.position.z);
        _lastTimeSeeingPlayer = Time.time;
        // Measures to the player's grid cell x and z from GridControl, using the player's real y.
        _internalBulletMaker.distanceToPlayer =
            Vector3.Distance(_iRobotControl.transform.position,
                new Vector3(_playerGridControl.playerPosition[0], _playerGridControl.player.position.y,
                    _playerGridControl.playerPosition[1]));
        if (_internalBulletMaker.distanceToPlayer <= enemyInternalSettings.startShootingDistance)
        {
            lookAtPlayer();
            if (!_iDontHaveAttack)
            {
                _internalBulletMaker.robotAnimationControl.robotCurrentState =
                    IRobotAnimationControl.RobotState.ATTACKING;
                // Arms the one-off shot block that applies once the player leaves range.
                _internalBulletMaker.mayBlockShoot = true;
            }
            else
                _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
        }
        else
        {
            // Out of range, the first finished shot animation blocks shooting for 1 second and
            // disarms the block, so it applies once per attack.
            if (_internalBulletMaker.mayBlockShoot
                && _internalBulletMaker.robotAnimationControl.robotCurrentState ==
                IRobotAnimationControl.RobotState.ATTACKING
                && _internalBulletMaker.robotAnimationControl.shootAnimationFinished())
            {
                _internalBulletMaker.robotAnimationControl.blockShootForSeconds(1f);
                _internalBulletMaker.mayBlockShoot = false;
            }
            // Movement waits until the shot animation finishes; if no path to the player can
            // start, the robot idles and clears patrolAlarmed.
            if (_internalBulletMaker.robotAnimationControl.shootAnimationFinished())
            {
                _internalBulletMaker.robotSoundControl.stopRobotCommonSound("RobotCommonShotSound");
                if (!_robotAnimationControl.runToVector3Position(new Float2(_player.position.x, _player.position.z), true)
                )
                {
                    _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
                    _iRobotControl.patrolAlarmed = false;
                }
                else
                    _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.CHASING;
            }
        }
    }

    /// <summary>
    /// Chases the player's current position unless the robot already stands on the last-seen tile
    /// or no path can start. The tile is checked against its first registered tile, or within 1
    /// unit when none is registered. Otherwise it idles and plays the lose-sight sound once.
    /// </summary>
    protected void gotoPlayerOnBeingAlarmed(bool pUpdateTime = true)
    {
        Float2 playerPosition = new Float2(_player.position.x, _player.position.z);
        bool isInSameTile = false;
        List<Int3> details = _mbInteractive.interactiveObject.getCachedTakenArea();
        if (details.Count != 0)
            isInSameTile = (_iRobotControl._lastSeenPlayerPosition[0] == details[0].x &&
                            _iRobotControl._lastSeenPlayerPosition[1] == details[0].z);
        else
            isInSameTile =
                Vector3.Distance(
                    new Vector3(_iRobotControl._lastSeenPlayerPosition[0], 0, _iRobotControl._lastSeenPlayerPosition[1]),
                    _iRobotControl.transform.position) < 1;
        if (!isInSameTile && _robotAnimationControl.runToVector3Position(new Float2(playerPosition.x, playerPosition.y), true)
        )
        {
            _lostPlayerSoundPlayed = false;
            _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.CHASING;
        }
        else
        {
            if (!_lostPlayerSoundPlayed)
            {
                _internalBulletMaker.robotSoundControl.playSoundAlt("RobotOnLosePlayerLOS");
                _lostPlayerSoundPlayed = true;
            }
            _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
        }
    }

    /// <summary>
    /// Returns true only within 7.5 units and under 2.5 seconds since the last sighting, and then
    /// refreshes the last-seen tile. Example: 5 units away and seen 1 s ago gives true.
    /// </summary>
    protected bool isAfterAttackAndShouldRememberLastPositionOfPlayer()
    {
        if (Vector3.Distance(_iRobotControl.transform.position, _player.position) > 7.5f)
            return false;
        bool shouldRemember = _lastTimeSeeingPlayer + 2.5f > Time.time;
        if (shouldRemember)
        {
            _iRobotControl._lastSeenPlayerPosition[0] = Mathf.RoundToInt(_player.transform.position.x);
            _iRobotControl._lastSeenPlayerPosition[1] = Mathf.RoundToInt(_player.transform.position.z);
        }
        return shouldRemember;
    }

    /// <summary>
    /// Same flow as attackOnlyRange, but with a strict meleeAttackDistance test and a 0.6-second
    /// block. A robot whose first tile is within distance 1 of the player is handled as seeing him
    /// even without line of sight.
    /// </summary>
    protected void attackOnlyMelee()
    {
        bool playerNotSeenButStillDistance = _mbInteractive.interactiveObject.getCachedTakenArea().Count > 0
            ? GFTools.DistanceToPlayer(_mbInteractive.interactiveObject.getCachedTakenArea()[0]) > 1
            : true;
        if (!_internalBulletMaker.robotLineOfSightObject.isSeeingPlayer() && playerNotSeenButStillDistance)
        {
            setState(HybridState.ATTACK_DONT_KNOW_WHERE_PLAYER_IS);
            bool shouldRememberLastPlayerPosition = isAfterAttackAndShouldRememberLastPositionOfPlayer();
            gotoPlayerOnBeingAlarmed(!shouldRememberLastPlayerPosition);
            if (_lastTimeSeeingPlayer + 15.0f > Time.time)
                return;
            setState(HybridState.PATROLLING);
            _iRobotControl.patrolAlarmed = false;
            _iRobotControl.playerInView = false;
            _iRobotControl.iAmAlarmed = false;
            return;
        }
        setState(HybridState.ATTACK_KNOW_WHERE_PLAYER_IS);
        _iRobotControl._lastSeenPlayerPosition[0] = Mathf.RoundToInt(_player.transform.position.x);
        _iRobotControl._lastSeenPlayerPosition[1] = Mathf.RoundToInt(_player.transform.position.z);
        _lastTimeSeeingPlayer = Time.time;
        _internalBulletMaker.distanceToPlayer =
            Vector3.Distance(_iRobotControl.transform.position,
                new Vector3(_playerGridControl.playerPosition[0], _playerGridControl.player.position.y,
                    _playerGridControl.playerPosition[1]));
        if (_internalBulletMaker.distanceToPlayer < enemyInternalSettings.meleeAttackDistance)
        {
            lookAtPlayer();
            if (!_iDontHaveAttack)
            {
                _internalBulletMaker.robotAnimationControl.robotCurrentState =
                    IRobotAnimationControl.RobotState.ATTACKING;
                _internalBulletMaker.mayBlockShoot = true;
            }
            else
                _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
        }
        else
        {
            if (_internalBulletMaker.mayBlockShoot
                && _internalBulletMaker.robotAnimationControl.robotCurrentState ==
                IRobotAnimationControl.RobotState.ATTACKING
                && _internalBulletMaker.robotAnimationControl.shootAnimationFinished())
            {
                _internalBulletMaker.robotAnimationControl.blockShootForSeconds(0.6f);
                _internalBulletMaker.mayBlockShoot = false;
            }
            if (_internalBulletMaker.robotAnimationControl.shootAnimationFinished())
            {
                _internalBulletMaker.robotSoundControl.stopRobotCommonSound("RobotCommonShotSound");
                if (!_robotAnimationControl.runToVector3Position(new Float2(_player.position.x, _player.position.z), true)
                )
                {
                    _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
                    // A robot without an attack stays patrol-alarmed even when it cannot reach the
                    // player.
                    if (!_iDontHaveAttack)
                        _iRobotControl.patrolAlarmed = false;
                }
                else
                    _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.CHASING;
            }
        }
    }
}
