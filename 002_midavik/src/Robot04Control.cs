using UnityEngine;

/// <summary>
/// Per-instance setup for robot type 4, a melee-only enemy; each value is read from the GamePlay
/// tables at the index given by getMyIDInArray for this robot's id.
/// </summary>
public class Robot04Control : IRobotControl
{

#region interface
	void Awake()
	{
		initBase();	
		_robotSoundControl = gameObject.GetComponent < RobotSoundControl >();
		_robotSoundControl = GetComponent < RobotSoundControl >();
		// how to get the reference to the RobotAnimationControl contorler from class which derives form IRobotControl
		//!!!!!! updated after NGUI UPdate
		_robotAnimationControl = GetComponent < Robot04AnimationControl >();
		// how to get the index which identifies robot inside the list of AStarEnemyController
		_robotIndexAccordingToClassName = 4;          // only robot which has got number as 01@!!!!!!
	}
	
	// Use this for initialization


	void Start()// if this is changed then you must chage in the same wayt in garbage Step on CS 
	{
		// Initialisation waits one frame so that components set up in other Start methods exist
		// before the pathfinding behaviour is built.
		FTimer.createNextFrameTimer( initRobotStart );//it need to be started later for Nodes Secentes, create next farme Initator
	}


    protected override void fillBehaviours()
    {
        //we define here what is the robot supposed to do
        IPathFindingEnemyBehaviours.TypeOfEnemy typeOfEnemy = IPathFindingEnemyBehaviours.TypeOfEnemy.ONLY_MELEE;

        EnemyInternalSettings settings = new EnemyInternalSettings();
        // Only this robot type passes a detected-player callback; without it that statistic is
        // never incremented for type 4.
        settings.increaseDetectedPlayerCounter = increaseDetectedPlayerCounter;
        settings.reactionDelay = GamePlay.Enemy.REACTION_DELAY_ROBOT04[GamePlay.Enemy.getMyIDInArray(_myID)];
        settings.energyDrop = GamePlay.Enemy.ROBOT04_ENERGY_DROP[GamePlay.Enemy.getMyIDInArray(_myID)];
        settings.incrementStatisticOnDestroy = incremenetStatisticOnDestroy;
        settings.chaseDuration = GamePlay.Enemy.ROBOT_04_CHASE_DURATION[GamePlay.Enemy.getMyIDInArray(_myID)];

        _pathfindingBehaviour = new PathFindingShotersAndMelee( gameObject, typeOfEnemy, settings );
    }

    private void increaseDetectedPlayerCounter()
    {
        // Statistics slot 3 is shared with Robot04BulletMaker.
        JSCallControl.statistics.enemiesStatistic[3].detected_player++;
    }

    private void incremenetStatisticOnDestroy()
    {
        JSCallControl.statistics.enemiesStatistic[3].overcharged++;
    }

    public override void assignUniformSettings()
    {
        uniformRobotSpeedUpFactor = GamePlay.Enemy.ROBOT_04_SPEED_UP_FACTOR;
    }

    public override void setTheSettingsInRobotControl()
    {
        // The max health must be assigned before inithealthBar, which sets up the bar from it.
        _robotControl.maxHealth = GamePlay.Enemy.ROBOT04_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];

        _robotControl.scoreForThisElement = GamePlay.Score.SCORE_ON_ROBOT04_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_myID)];

        _robotControl.inithealthBar();

		// The shield begins equal to its initial value; the maximum is set on its own and may
		// differ.
		_robotControl.shield = _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_04_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.maxShieldValue = GamePlay.Enemy.ROBOT_04_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
    }


	/// <summary>
	/// Returns false when the robot must not move this update; unless ommitStopHybrid is set, this
	/// also puts the robot into IDLE, except while it is being lifted, which keeps its own state.
	/// </summary>
	protected override bool cheackInitialConditions(bool ommitStopHybrid = false)
	{
		if (_pathfindingBehaviour == null)
		{
			return false;
		}

		if (_blockMoveForSeconds
			|| GameGlobalVariables.GAME_OVER
			|| GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")
			|| (_robotControl.stunTime > 0 && _robotControl.blockStunForSec <= 0)
			|| _robotControl.killed
			|| reactionTimeOnPlayerSpotted)// if it's blcked at the time
		{
			if (!ommitStopHybrid
			   && _robotAnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.BEING_LIFTED)
			{
				_robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
			}

			return false;
		}

		return true;
	}

    public void onKilled( bool fromExplosive )
    {
        _robotSoundControl.stopRobotCommonSound("RobotCommonShotSound");

        addElectricityDependsOnRobotType();

        _robotAnimationControl.playAnimation("hybrid_scout_MAX_hit02_new", 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 1, WrapMode.Loop);

        // The 0.75 second wait lets the death animation start before the object is destroyed.
        StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
    }
#endregion

}
