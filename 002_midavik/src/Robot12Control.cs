/*
 * Drives a melee-only robot that is tied to a Robot11Control swarmer and to a group list shared
 * with other robots. Setup fills the pathfinding settings from per-ID tables, registers the robot
 * as a ghost on its starting tile, and sets its health and shield. Each pathfinding update keeps
 * the robot passive until the swarmer's alarm flag is set; after that it alarms the group whenever
 * it sees the player, and it chases. On death it leaves the group, frees its ghost tile and is
 * destroyed after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static GamePlay;

public class Robot12Control : IRobotControl
{
    [HideInInspector]
    public GameObject mySwarmer;
    [HideInInspector]
    public Robot11Control mySwarmerRobot11Control;

    List<IRobotControl> _myGroup;
    bool _swarmersAlarmed = false;
    [HideInInspector]
    public bool swarmersAlarmed
    {
        get { return _swarmersAlarmed; }
        set { _swarmersAlarmed = value; }
    }

    void Awake()
    {
        initBase();
        _robotAnimationControl = GetComponent<Robot12AnimationControl>();
        _robotIndexAccordingToClassName = 12;
    }

    public void setGroup(List<IRobotControl> pGroup)
    {
        // The list is stored by reference, so a removal made by any member is seen by every robot
        // holding the same list.
        _myGroup = pGroup;
    }

    protected override void fillBehaviours()
    {
        IPathFindingEnemyBehaviours.TypeOfEnemy type = IPathFindingEnemyBehaviours.TypeOfEnemy.ONLY_MELEE;

        EnemyInternalSettings settings = new EnemyInternalSettings();
        settings.delayBeforeMayShoot = GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT12[GamePlay.Enemy.getMyIDInArray(_myID)];
        settings.reactionDelay = GamePlay.Enemy.REACTION_DELAY_ROBOT12[GamePlay.Enemy.getMyIDInArray(_myID)];
        settings.energyDrop = GamePlay.Enemy.ROBOT12_ENERGY_DROP;
        // Passed as a callback: each destroyed robot bumps counter 9 and removes itself from the
        // shared group.
        settings.incrementStatisticOnDestroy = incremenetStatisticOnDestroy;
        settings.chaseDuration = GamePlay.Enemy.ROBOT_12_CHASE_DURATION[0];

        //activate the bullet maker
        gameObject.GetComponent<Robot12BulletMaker>().initValues();

        _pathfindingBehaviour = new PathFindingShotersAndMelee(this.gameObject, type, settings);
    }

    public void initBeginRegistration()
    {
        if (_mbInteractiveObject != null && _mbInteractiveObject.interactiveObject != null)
        {
            // The world x and z are rounded to the nearest tile, so a robot at (3.6, 7.2)
            // registers on tile (4, 7). Nothing is registered if the interactive object is
            // missing.
            Int2 ghostBeginPosition = new Int2(Mathf.RoundToInt(gameObject.transform.position.x), Mathf.RoundToInt(gameObject.transform.position.z));
            _mbInteractiveObject.interactiveObject.registerOnTileAsGhost(ghostBeginPosition);
        }
    }


    public override Int3 getCurrentPosition()
    {
        List<Int3> allInteractiveTilesPositions = _mbInteractiveObject.interactiveObject.getCachedTakenArea();
        if (allInteractiveTilesPositions.Count == 0)
        {
            //no cached area yet, so fall back to the grid position
            updateMyGridPosition();
            return new Int3(_myPosition[0], _mbInteractiveObject.getLevel(), _myPosition[1]);
        }
        // Otherwise the first cached tile is used, with the level in the middle component,
        // matching the fallback's (x, level, z) order.
        return _mbInteractiveObject.interactiveObject.getCachedTakenArea()[0];
    }
    void incremenetStatisticOnDestroy()
    {
        JSCallControl.statistics.enemiesStatistic[9].overcharged++;

        // After this removal, alarmMyPatrol calls on other members no longer reach this robot.
        _myGroup.Remove(this);
    }
    public override void assignUniformSettings()
    {
        uniformRobotSpeedUpFactor = GamePlay.Enemy.ROBOT_12_SPEED_UP_FACTOR;
    }

    public override void initPatrolInfo()
    {
        patrolGroupId = -1;
    }

    public override bool hasIndependentPathFinding()
    {
        return false;
    }

    public override void setTheSettingsInRobotControl()
    {
        _myID = 10001;
        _robotControl.maxHealth = GamePlay.Enemy.ROBOT12_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];
        _robotControl.scoreForThisElement = 0;
        _robotControl.inithealthBar();
        // The current shield and the initial shield value start out equal.
        _robotControl.shield = _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_12_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];

        _robotControl.maxShieldValue = GamePlay.Enemy.ROBOT_12_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
    }


    public override void stop()
    {
        updateMyGridPosition();
        _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
        _blockMoveForSeconds = true;
        // Stopping the named coroutine first leaves a single unblock timer running, so each call
        // restarts the full 1.5 second block.
        StopCoroutine("unblockMoveAfterSec");
        StartCoroutine("unblockMoveAfterSec", 1.5f); //blockmove for longer amount of time
    }

    public override void asyncPathFindingUpdateCalledFromAStarEnemyController()
    {
        if (!cheackInitialConditions(false))
            return;

        //aggressivness
        if (_robotLineOfSightObject.isSeeingPlayer())
            mySwarmerRobot11Control.swarmersAlarmed = true;

        // Order matters: seeing the player raises the swarmer's flag first, so a robot that sees
        // the player goes on to chase in the same update.
        if (!mySwarmerRobot11Control.swarmersAlarmed) return;

        if (_robotLineOfSightObject.isSeeingPlayer())
        {
            //alarm all robots in group if i have seen the player
            alarmMyPatrol();
        }

        _backtoWorkPlayed = false;
        patrolAlarmed = true;

        _pathfindingBehaviour.updatePositionsToPlayer();
    }

    public override void playerIsShootingMe() //this is JScall, only inform for us, without changing robot state
    {
        playerInView = true;
        patrolAlarmed = true;
        _robotSoundControl.playSoundAlt("GetHit", -1, false, false, false, false);
        _robotSoundControl.randomizeRobotCommonSoundWithPercentage("RobotElectroSound", 25, false);
        // Only this robot's own flag is set here; the pathfinding update reads the swarmer's flag.
        swarmersAlarmed = true;
    }

    public void onKilled(bool fromExplosive)
    {
        _robotSoundControl.stopRobotCommonSound("RobotCommonShotSound");

        _robotAnimationControl.playAnimation("spawnbot_walk", 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 1.0f, WrapMode.Loop);

        StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
    }
    override protected IEnumerator waitForSecondsBeforeDestory(float delay)
    {
        // This method does not yield, so the ghost tile is freed as soon as the coroutine is
        // started, and only the base call waits for the delay.
        _mbInteractiveObject.interactiveObject.unRegisterGhostObject();
        return base.waitForSecondsBeforeDestory(delay);
    }

    public override void alarmMyPatrol()
    {
        foreach (IRobotControl iRobot in _myGroup)
        {
            // Skipping this robot and null entries means only other live members are alarmed. Each
            // one gets the player's current grid x and z as its last-seen position.
            if (iRobot == this || iRobot == null) continue;

            iRobot.patrolAlarmed = true;
            iRobot.iAmAlarmed = true;
            iRobot.getPathFindingBehaviour().resetLastTimeOfSeeingPlayer();
            iRobot._lastSeenPlayerPosition[0] = _playerGridControl.playerPosition[0];
            iRobot._lastSeenPlayerPosition[1] = _playerGridControl.playerPosition[1];
        }
    }
}
