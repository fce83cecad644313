/*
 * Sets up the type 6 robot as a melee-only chaser. Awake wires components and spawns a red range
 * circle as a child just below the current level's height. The first
 * "interactive_objects_added_to_map_event" raises that circle to the robot's level. fillBehaviours
 * builds ONLY_MELEE pathfinding from per-id settings and hooks its statistics callbacks to
 * enemiesStatistic slot 3. setTheSettingsInRobotControl pushes health, score and shield values.
 * onKilled plays a looping hit animation and starts a delayed destroy.
 * notifyAllHybridsAroundAboutThePlayer shows the range circle and asks for support.
 */
using System;
using UnityEngine;

public class Robot06Control : IRobotControl
{
    GameObject _rangeCirclePrefab;
    GameObject _rangeCircleInstant;
    AlarmRangeShowControl _rangeCircleShowControl;
    
    void Awake()
    {
        initBase();
        _rangeCirclePrefab = Resources.Load("Range/RangeCircleRed") as GameObject; 
        _robotSoundControl = this.gameObject.GetComponent<RobotSoundControl>();
        _robotSoundControl = this.GetComponent<RobotSoundControl>();
        _robotAnimationControl = this.GetComponent<Robot06AnimationControl>();

        // The circle keeps the robot's x and z but takes y from the level, CURRENT_LEVEL_ADD_Y -
        // 0.04, not from the robot's own height.
        _rangeCircleInstant = GameObjectFactory.InstantiateWithDebug(_rangeCirclePrefab, new Vector3(this.transform.position.x, LevelGridControl.CURRENT_LEVEL_ADD_Y-0.04f, this.transform.position.z), _rangeCirclePrefab.transform.rotation) as GameObject;
        // Parenting makes the circle follow the robot's movement afterwards.
        _rangeCircleInstant.transform.parent = this.transform;
        _rangeCircleShowControl = _rangeCircleInstant.GetComponent<AlarmRangeShowControl>();
        // The handler removes this listener itself, so only the first event moves the circle.
        LevelGridControl.getInstance().addEventListener("interactive_objects_added_to_map_event", adjustRangeCircleToCurrentPosition);
        _robotIndexAccordingToClassName = 6;
        _colliderFrontVec = Vector3.back;
        _colliderBackVec = Vector3.forward;
    }

    void Start()
    {
        // FTimer defers initRobotStart by one frame instead of running it inside Start.
        FTimer.createNextFrameTimer(initRobotStart);
    }

    protected override void fillBehaviours()
    {
        IPathFindingEnemyBehaviours.TypeOfEnemy type = IPathFindingEnemyBehaviours.TypeOfEnemy.ONLY_MELEE;
        EnemyInternalSettings enemyInternalSettings = new EnemyInternalSettings();
        enemyInternalSettings.increaseDetectedPlayerCounter = increaseDetectedPlayerCounter;
        enemyInternalSettings.incrementStatisticOnDestroy = incremenetStatisticOnDestroy;
        // Every per-id setting is read at the same index, getMyIDInArray(_myID).
        enemyInternalSettings.reactionDelay = GamePlay.Enemy.REACTION_DELAY_ROBOT06[GamePlay.Enemy.getMyIDInArray(_myID)];
        enemyInternalSettings.energyDrop = GamePlay.Enemy.ROBOT06_ENERGY_DROP[GamePlay.Enemy.getMyIDInArray(_myID)];
        enemyInternalSettings.chaseDuration = GamePlay.Enemy.ROBOT_06_CHASE_DURATION[GamePlay.Enemy.getMyIDInArray(_myID)];
        _pathfindingBehaviour = new PathFindingShotersAndMelee(this.gameObject, type, enemyInternalSettings);
        // setNoAttackType is applied right after construction, before the behaviour is used
        // anywhere else in this class.
        _pathfindingBehaviour.setNoAttackType();
    }

    private void increaseDetectedPlayerCounter()
    {
        JSCallControl.statistics.enemiesStatistic[3].detected_player++;
    }

    private void incremenetStatisticOnDestroy()
    {
        JSCallControl.statistics.enemiesStatistic[3].overcharged++;
    }

    void adjustRangeCircleToCurrentPosition(CustomEvent e)
    {
        LevelGridControl.getInstance().removeEventListener("interactive_objects_added_to_map_event", adjustRangeCircleToCurrentPosition);
        Vector3 rotatedRangeCirclePosition = _rangeCircleInstant.transform.position;
        // Each level adds 5 units of height on top of the base offset. For example, with
        // CURRENT_LEVEL_ADD_Y 0 and level 2, y = -0.04 + 10 = 9.96.
        rotatedRangeCirclePosition.y = LevelGridControl.CURRENT_LEVEL_ADD_Y - 0.04f + _mbInteractiveObject.getLevel() * 5f;
        _rangeCircleInstant.transform.position = rotatedRangeCirclePosition;
    }

    public override void assignUniformSettings()
    {
        uniformRobotSpeedUpFactor = GamePlay.Enemy.ROBOT_06_SPEED_UP_FACTOR;
    }
    
    public override void setTheSettingsInRobotControl()
    {
        // maxHealth is set before inithealthBar is called, so the bar is built with this robot's
        // value.
        _robotControl.maxHealth = GamePlay.Enemy.ROBOT06_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];
        _robotControl.scoreForThisElement = GamePlay.Score.SCORE_ON_ROBOT06_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_myID)];
        _robotControl.inithealthBar();
        // The current shield and initialShieldValue both start at the table value, while
        // maxShieldValue comes from a separate table.
        _robotControl.shield = _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_06_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
        _robotControl.maxShieldValue = GamePlay.Enemy.ROBOT_06_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
    }

    public void onKilled(bool fromExplosive)
    {
        _robotSoundControl.stopRobotCommonSound("RobotCommonShotSound");
        addElectricityDependsOnRobotType();
        // The looping hit animation keeps playing until the delayed destroy happens.
        _robotAnimationControl.playAnimation("alarming_scout_hit_01", 1f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);
        // The destroy coroutine is started by name with a 0.75 s delay.
        StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
    }

    public override void notifyAllHybridsAroundAboutThePlayer()
    {
        // The range circle is only shown from here, when the player has been detected.
        _rangeCircleShowControl.showRange(true);
        _robotControl.askForSupport();
    }
}
