/*
 * Configures the robot type that both shoots and fights in melee. Awake runs initBase, caches the
 * sound and Robot03AnimationControl components, and sets class index 3. Start passes
 * initRobotStart to FTimer.createNextFrameTimer. fillBehaviours builds a MELEE_AND_RANGE_WEAPON
 * pathfinding behaviour. Beyond what a melee-only robot needs, that behaviour also gets a
 * start-shooting distance and a shoot delay. setTheSettingsInRobotControl copies health, score and
 * shield from the per-ID tables, and the statistics callbacks write to enemiesStatistic slot 1.
 */
using UnityEngine;

public class Robot03Control:IRobotControl
{
	
	
	#region implemented abstract members of RobotControl
	
	void Awake()
	{
		initBase();
		
		_robotSoundControl		= gameObject.GetComponent<RobotSoundControl>();
		_robotSoundControl		= GetComponent<RobotSoundControl>();
		_robotAnimationControl	= GetComponent<Robot03AnimationControl>();
		
		_robotIndexAccordingToClassName = 3;
	}

	void Start()
	{
		FTimer.createNextFrameTimer(initRobotStart);
	}

	protected override void fillBehaviours()
	{
		// The shoot distance and shoot delay below are set because this enemy type has a ranged
		// weapon.
		IPathFindingEnemyBehaviours.TypeOfEnemy typeOfEnemy = IPathFindingEnemyBehaviours.TypeOfEnemy.MELEE_AND_RANGE_WEAPON;
		EnemyInternalSettings enemyInternalSettings 		= new EnemyInternalSettings();
		
		enemyInternalSettings.increaseDetectedPlayerCounter	= increaseDetectedPlayerCounter;
		
		enemyInternalSettings.startShootingDistance 		= GamePlay.Enemy.ROBOT03_START_SHOOTING_DISTANCE[GamePlay.Enemy.getMyIDInArray(_myID)];
		enemyInternalSettings.delayBeforeMayShoot			= GamePlay.Enemy.DELAY_BEFORE_SHOOT_ROBOT03[GamePlay.Enemy.getMyIDInArray(_myID)];
		enemyInternalSettings.reactionDelay 				= GamePlay.Enemy.REACTION_DELAY_ROBOT03[GamePlay.Enemy.getMyIDInArray(_myID)];
		enemyInternalSettings.energyDrop					= GamePlay.Enemy.ROBOT03_ENERGY_DROP[GamePlay.Enemy.getMyIDInArray(_myID)];
		enemyInternalSettings.incrementStatisticOnDestroy	= incremenetStatisticOnDestroy;
		enemyInternalSettings.chaseDuration 				= GamePlay.Enemy.ROBOT_03_CHASE_DURATION[GamePlay.Enemy.getMyIDInArray(_myID)];
		
		_pathfindingBehaviour 						        = new PathFindingShotersAndMelee(this.gameObject, typeOfEnemy, enemyInternalSettings);
	}
	
	void increaseDetectedPlayerCounter()
	{
		JSCallControl.statistics.enemiesStatistic[1].detected_player 			+= 1;
	}

	void incremenetStatisticOnDestroy()
	{
		JSCallControl.statistics.enemiesStatistic[1].overcharged 				+= 1;
	}
	
	

	public override void assignUniformSettings ()
	{
		uniformRobotSpeedUpFactor = GamePlay.Enemy.ROBOT_03_SPEED_UP_FACTOR;
	}

	public override void setTheSettingsInRobotControl ()
	{	
		//................. set the health
		_robotControl.maxHealth 					= GamePlay.Enemy.ROBOT03_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];
		
		//................. set the score
		_robotControl.scoreForThisElement			= GamePlay.Score.SCORE_ON_ROBOT03_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_myID)];
		
		_robotControl.inithealthBar();
		
		//........ SHIELD
		_robotControl.shield						= _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_03_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.maxShieldValue				= GamePlay.Enemy.ROBOT_03_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
	}

	
	#endregion
	
	
	
	
	
	
	
	
	//*************************************************************
	//*************************************************************
	// PRIVATE
	//*************************************************************
	//*************************************************************
	
	
	
	int[] findEmptyTileAroundThisTile(int x, int y)
	{	
		// The loops scan the eight neighbours of (x, y), skipping the tile itself, and return the
		// first one the reservation manager accepts. For (5,5) the order is (4,4), (4,5), (4,6),
		// (5,4), (5,6), (6,4), (6,5), (6,6).
		for(int idX = -1; idX <= 1; idX++)
		{
			for(int idY = -1; idY <= 1; idY++)
			{
				if(idX == 0 && idY == 0)
				{
					continue;
				}
				
				if(_gridReservationManager.cheackIfIMayFillTileWithMe(((int)_myID), x+idX, y+idY, _mbInteractiveObject.getLevel(), this.gameObject, false))
				{
					MonoBehaviour.print("found tile: "+(x+idX).ToString()+" "+(y+idY).ToString());
					return new int[]{x+idX,y+idY}; 	
				}
			}
		}
		
		
		// {-1,-1} means none of the eight neighbours could be reserved.
		return new int[]{-1,-1};
	}
	
	
	
	/// <summary>
	/// On death electricity is granted and a looping hit animation plays. The object is then handed
	/// to waitForSecondsBeforeDestory with 0.75 s.
	/// </summary>
	public void onKilled(bool fromExplosive)
	{
		addElectricityDependsOnRobotType();
		
										
		_robotAnimationControl.playAnimation("bigbot_hit02_new", 1.0f, AnimationInfo.Enemy.ANIMATION_FADE_SPEED, WrapMode.Loop);	
		StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
		
	}
}
