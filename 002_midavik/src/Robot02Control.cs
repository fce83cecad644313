/*
 * Configures the melee-only robot type. Awake runs initBase and sets class index 2. Start passes
 * initRobotStart to FTimer.createNextFrameTimer instead of calling it. fillBehaviours builds a
 * PathFindingShotersAndMelee of type ONLY_MELEE from per-robot tables.
 * setTheSettingsInRobotControl copies health, score and shield values into _robotControl. Every
 * table is indexed with GamePlay.Enemy.getMyIDInArray(_myID). The detection and destroy callbacks
 * add to enemiesStatistic slot 0.
 */
using UnityEngine;

public class Robot02Control:IRobotControl
{
	
	
	#region implemented abstract members of RobotControl
	
	
	
	
	
	/// <summary>
	/// On death the shot sound is stopped and electricity is granted. A looping hit-beam animation
	/// plays, and waitForSecondsBeforeDestory runs with 0.75 s.
	/// </summary>
	public void onKilled(bool fromExplosive)
	{
		_robotSoundControl.stopSoundAlt("RobotCommonShotSound");
		
		addElectricityDependsOnRobotType();
		
		_robotAnimationControl.playAnimation("priest_get_hit_beam", 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);	
		StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
	}

	#endregion
	#region IRobotControl implementation
	void Awake()
	{
		initBase();
		
		_robotAnimationControl 		= GetComponent<Robot02AnimationControl>();
		_robotIndexAccordingToClassName = 2;
	}

	protected override void fillBehaviours()
	{
		IPathFindingEnemyBehaviours.TypeOfEnemy typeOfEnemy = IPathFindingEnemyBehaviours.TypeOfEnemy.ONLY_MELEE;
		EnemyInternalSettings enemyInternalSettings 		= new EnemyInternalSettings();
		
		// The settings object carries method delegates, so the pathfinding behaviour can update
		// this robot's statistics without knowing the robot class.
		enemyInternalSettings.increaseDetectedPlayerCounter	= increaseDetectedPlayerCounter;
		
		enemyInternalSettings.reactionDelay 				= GamePlay.Enemy.REACTION_DELAY_ROBOT02[GamePlay.Enemy.getMyIDInArray(_myID)];
		enemyInternalSettings.energyDrop					= GamePlay.Enemy.ROBOT02_ENERGY_DROP[GamePlay.Enemy.getMyIDInArray(_myID)];
		enemyInternalSettings.incrementStatisticOnDestroy	= incremenetStatisticOnDestroy;
		enemyInternalSettings.chaseDuration 				= GamePlay.Enemy.ROBOT_02_CHASE_DURATION[GamePlay.Enemy.getMyIDInArray(_myID)];
		
		_pathfindingBehaviour 						        = new PathFindingShotersAndMelee(this.gameObject, typeOfEnemy, enemyInternalSettings);
	}

	void increaseDetectedPlayerCounter()
	{
		JSCallControl.statistics.enemiesStatistic[0].detected_player 			+= 1;
	}

	void incremenetStatisticOnDestroy()
	{
		JSCallControl.statistics.enemiesStatistic[0].overcharged 				+= 1;	
	}
	
	void Start()
	{	
		// initRobotStart is not called directly. It is handed to FTimer.createNextFrameTimer.
		FTimer.createNextFrameTimer(initRobotStart);
	}

	public override void assignUniformSettings ()
	{
		// This assigns the whole ROBOT_02_SPEED_UP_FACTOR value, not one indexed entry.
		uniformRobotSpeedUpFactor = GamePlay.Enemy.ROBOT_02_SPEED_UP_FACTOR;
	}

	public override void setTheSettingsInRobotControl ()
	{	
		//................. set the health
		_robotControl.maxHealth 					= GamePlay.Enemy.ROBOT02_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];
		
		//................. set the score
		_robotControl.scoreForThisElement			= GamePlay.Score.SCORE_ON_ROBOT02_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_myID)];
		
		// The health bar is initialised after maxHealth and score are set, and before the shield
		// values.
		_robotControl.inithealthBar();
		
		//........ SHIELD
		_robotControl.shield						= _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_02_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.maxShieldValue				= GamePlay.Enemy.ROBOT_02_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
	}

	#endregion
}
