using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region Robot05BulletMaker
/// <summary>
/// It represents what this robot is supposed to do. Depending on the class name inherited from IRobotControl a specifc number
/// is declared so the corresponding information can be taken from GlobalInformation class.
/// </summary>
public class Robot05BulletMaker : IRobotBulletMakerInternal_mb, IRobotBulletMaker
{
    //internal variables of mixed hybrids
    
    public bool isOilInView = false;
    /// <summary>
    /// Robot type 5 melee logic; the oil flags decide whether spotting the player is allowed to
    /// break off oil collecting.
    /// </summary>
    public bool blockOilInView = false;
    #region interface

	void Start ()
	{
        //common code, don't del these lines below !!!!

        initMyId();

		//it generates a path when a robot decides to follow the player (sometimes a robot is not allowed to follow the player) and updates the line of sight
		_internalBulletMaker = new InternalBulletMakerMeleeAndShoters(gameObject, asyncUpdate, customLosUpdate);
	}

    void customLosUpdate()
    {
        // Line of sight is updated from the async pathfinding callback rather than every frame.
        _internalBulletMaker.robotLineOfSightObject.updateLoS();
    }

	/// <summary>
	// this methos is a callback called on aStar every pathUpdateFrequency seconds
    //the reaseon for this is separating communication with pathfinding system (which can be heavy) from the framerate.
	/// </summary>
	public void asyncUpdate( )
	{
        //enemies move insteda, here use of aStar & evadeObstruction.
		//updates the path from the enemy to the player
		_internalBulletMaker.iRobotControl.asyncPathFindingUpdateCalledFromAStarEnemyController();

        //from this point we check if the enemy is dead
        if (_internalBulletMaker.robotControl.killed)
        {
            //we dont want to get here of course
            return;
        }


        //you don't want to attack player when there is an overlay menu
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            // Same pause handling as in asyncUpdate of Robot04: the attack position is saved so it
            // can resume after the menu.
            if (_internalBulletMaker.robotAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.ATTACKING)
            {
                _internalBulletMaker.robotAnimationControl.rememberCurrentShootAnimationPosition();
            }
           
            _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
            return;
        }

        _internalBulletMaker.countTimeToNextGetHitAnimation -= Time.deltaTime;
	}
#endregion

#region shootAnimationEvents
    //from animation call on frame when the robot started shooting
    /// <summary>
    /// Do only if target (player) is in range #equalently very close.
    /// If target is moving, the one shot is causing a damage.
    /// </summary>
    public void shootStarts()
    {
        // Beyond 2.5 units the swing does nothing: no sound, no damage, and no reset of the attack
        // interval, so a new attack can start at once.
        if (Vector3.Distance(_internalBulletMaker.player.position, transform.position) > 2.5f)
        {
            return;
        }

        _internalBulletMaker.robotSoundControl.playSoundAlt("MeleeAttack");

        decreaseResources(GamePlay.Enemy.ROBOT05FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)]);

        _internalBulletMaker.robotAnimationControl.countAttackInterval = GamePlay.Enemy.ROBOT05_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];

        // The delay puts the player's hit sound 0.2 seconds after the swing sound.
        StartCoroutine("waitBeforePlayGetHitByMeele", 0.2f);
    }

    /// <summary>
    /// Plays player get hit by melee sound.
    /// </summary>
    /// <param name="delay">Delay.</param>
    private IEnumerator waitBeforePlayGetHitByMeele(float delay)
    {
        yield return new WaitForSeconds(delay);
        _internalBulletMaker.playPlayerHitByMeleeSound();
    }

    public void shootStops()
    {
        _internalBulletMaker.robotSoundControl.stopSoundAlt("MeleeAttack");
    }
#endregion


	/// <summary>
	/// Spotting the player is ignored while oil is in view or the robot is going to the last seen
	/// oil, unless the player is within 2.5 units and the robot is not sucking oil. Turning the
	/// view off is always passed on.
	/// </summary>
	public override void turnOnOffPlayerInView(bool isOn)
	{
        // not allowed to turn it on
        if(isOn)
        {
            // is in view or (maybe) it first to the element to go while looking for the oil there and we need to block the element is moving to the oil
            if (isOilInView || _internalBulletMaker.iRobotControl.goToTheLastSeenOilPosition)
            {
                // not allowed if player is self is in melee range
                if (Vector3.Distance(_internalBulletMaker.player.position, transform.position) > 2.5f)
                {
                    return;
                }

                // not allowed while the robot is sucking the oil
                if(((Robot05AnimationControl)_internalBulletMaker.robotAnimationControl).isSuckingOil)
                {
                    return;
                }
            }
        }

        // to be sure that the cheackIfOcculudedProperly test can be passed
        if(isOn)
        {
            ((Robot05AnimationControl)_internalBulletMaker.robotAnimationControl).isSuckingOil = false;
        }

        Robot05Control control = (Robot05Control)_internalBulletMaker.iRobotControl;

		_internalBulletMaker.iRobotControl.getPathFindingBehaviour().turnOnOffPlayerInView(isOn);
	}

    //from this point there is the whole logic behind shooting
    private void decreaseResources( float energyDecreaseValue )
    {
        if (GameGlobalVariables.Cheats.GOD_MODE_REVIVE)
        {
            return;
        }

        // Unlike robot type 4, this robot's hits are not blocked by an open menu here; the menu
        // check happens only in asyncUpdate.
        if (_internalBulletMaker.robotControl.stunTime > 0)
        {
            return;
        }

        // Statistics slot 5 belongs to this robot type and matches Robot05Control.
        JSCallControl.statistics.enemiesStatistic[5].hit++;
        JSCallControl.statistics.enemiesStatistic[5].energy_drained += energyDecreaseValue;

        _internalBulletMaker.playerAnimationControl.getHitByProjectile(true);

        bool isDead = GameGlobalVariables.LevelStats.TakeDamage(energyDecreaseValue, true, false, false);
        if (isDead)
        {
            JSCallControl.statistics.enemiesStatistic[5].killed++;
        }

        GameStatsManager.getInstance().onHIT();
    }

    public override bool checkIfTargetIsMe(Transform target)
    {
        // Casting to Object compares Unity objects, so a destroyed target counts as equal to null.
        if ((Object)_internalBulletMaker.myAtackTarget == (Object)target)
        {
            return true;
        }

        return false;
    }
}
#endregion

#region Robot05Control
/// <summary>
/// Here all global settings per instance is assigned
/// </summary>
public class Robot05Control : IRobotControl
{
    private Robot05BulletMaker _robot05BulletMaker;
    private float _countTimeOfStoped;
    [HideInInspector]
    public bool couldBeBlocked;

	void Awake()
	{
		initBase();   
        _robotSoundControl = gameObject.GetComponent<RobotSoundControl>();
        _robotSoundControl = GetComponent<RobotSoundControl>();
        _robot05BulletMaker = GetComponent<Robot05BulletMaker>();
		// how to get the reference to the RobotAnimationControl contorler from class which derives form IRobotControl
		//!!!!!! updated after NGUI UPdate
		_robotAnimationControl = GetComponent < Robot05AnimationControl > ();
        // how to get the index which identifies robot inside the list of AStarEnemyController
		_robotIndexAccordingToClassName = 5;          // only robot which has got number as 01@!!!!!!
        
        // A value of -1 in both cells means no oil has been seen yet.
        lastSeenOilPosition = new int[2];

        lastSeenOilPosition[0] = -1;
        lastSeenOilPosition[1] = -1;

         // The collider front and back directions are swapped compared with the usual axes, which
         // matches the zero rotation offset returned below.
         _colliderFrontVec = Vector3.back;
         _colliderBackVec = Vector3.forward;
	}

    void Start()
    {
        FTimer.createNextFrameTimer(initRobotStart);// it need to be started later for Nodes Secentes,creating next Frame initiator
    }

    protected override void fillBehaviours()
    {
        //we define here what is the robot supposed to do
        IPathFindingEnemyBehaviours.TypeOfEnemy typeOfEnemy = IPathFindingEnemyBehaviours.TypeOfEnemy.ONLY_MELEE;

        EnemyInternalSettings settings = new EnemyInternalSettings();
        settings.reactionDelay = GamePlay.Enemy.REACTION_DELAY_ROBOT05[GamePlay.Enemy.getMyIDInArray(_myID)];
        settings.energyDrop = GamePlay.Enemy.ROBOT05_ENERGY_DROP[GamePlay.Enemy.getMyIDInArray(_myID)];
        settings.incrementStatisticOnDestroy = incremenetStatisticOnDestroy;
        settings.chaseDuration = GamePlay.Enemy.ROBOT_05_CHASE_DURATION[GamePlay.Enemy.getMyIDInArray(_myID)];

        _pathfindingBehaviour = new PathFindingShotersAndMelee(gameObject, typeOfEnemy, settings);
    }

    public override void playerIsShootingMe()
    {
        _pathfindingBehaviour.playerIsShootingMe();
        
        // A robot that is shot while chasing gives up sucking oil so it can fight back.
        if (_robotAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.CHASING)
        {
            ((Robot05AnimationControl)_robotAnimationControl).isSuckingOil = false;
        }
    }

    private void increaseDetectedPlayerCounter()
    {
        JSCallControl.statistics.enemiesStatistic[5].detected_player++;
    }

    private void incremenetStatisticOnDestroy()
    {
        JSCallControl.statistics.enemiesStatistic[5].overcharged++;
    }

    public override void assignUniformSettings()
    {
        uniformRobotSpeedUpFactor = GamePlay.Enemy.ROBOT_05_SPEED_UP_FACTOR;
    }


	public override int getDefaultDifferenceInRotation()
	{
		return 0;
	}

    public override void setTheSettingsInRobotControl()
    {
        _robotControl.maxHealth = GamePlay.Enemy.ROBOT05_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(_myID)];

        _robotControl.scoreForThisElement = GamePlay.Score.SCORE_ON_ROBOT05_KILLED_ADDVALUE[GamePlay.Enemy.getMyIDInArray(_myID)];

        _robotControl.inithealthBar();

		_robotControl.shield = _robotControl.initialShieldValue = GamePlay.Enemy.ROBOT_05_SHIELD_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
		_robotControl.maxShieldValue = GamePlay.Enemy.ROBOT_05_SHIELD_MAX_ENERGY[GamePlay.Enemy.getMyIDInArray(_myID)];
    }

    /// <summary>
    /// This method is used by AStarEnemyController. It is an initiator of internal move computing.
    /// </summary>
    public override void asyncPathFindingUpdateCalledFromAStarEnemyController()
    {
        if(!cheackInitialConditions())
        {
            return;
        }
     
        // After being alarmed, by sight or otherwise, the robot stays in searching mode because
        // patrolAlarmed is never reset here.
        if (_robotLineOfSightObject.isSeeingPlayer())
        {
            patrolAlarmed = true;
        }


        if (iAmAlarmed)
        {
            patrolAlarmed = true;
        }

        bool condtiionForSearchingPlayer = playerInView || !isntRespawnedFromAmbush || patrolAlarmed;

        // A robot that appears from an ambush starts out knowing where the player is.
        if(!isntRespawnedFromAmbush)
        {
            _pathfindingBehaviour.resetLastTimeOfSeeingPlayer();
            rememberTheLastPlayerPosition();
        }

        if ( condtiionForSearchingPlayer)
        {
            patrolAlarmed = true;

            if (_robotLineOfSightObject.isSeeingPlayer())
            {
                alarmMyPatrol();
            }

            _backtoWorkPlayed = false;

            // The robot moves to priority scheduling only when it switches from patrolling, so it
            // registers once per switch.
            if (_lastPatrollingState)
            {
                _pathfindingBehaviour.registerInPriorityAsyncFunc();
            }

            _pathfindingBehaviour.updatePositionsToPlayer();
            _lastPatrollingState = false;
        }
        else
        {
            // Likewise it moves back to normal scheduling only on the first patrol update after
            // chasing.
            if (_lastPatrollingState == false)
            {
                _pathfindingBehaviour.registerInNormalAsyncFunc();
            }
            _lastPatrollingState = true;
            _pathfindingBehaviour.updatePositionsPatrol();
        }
    }

     protected override bool cheackInitialConditions(bool ommitStopHybrid = false)
    {
        if(_pathfindingBehaviour == null)
        {
            return false;
        }

        if (_blockMoveForSeconds
            || GameGlobalVariables.GAME_OVER
            || GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")
			|| (_robotControl.stunTime > 0 && _robotControl.blockStunForSec <= 0)
            || _robotControl.killed
            || reactionTimeOnPlayerSpotted)
        {
            if(!ommitStopHybrid && _robotAnimationControl.robotCurrentState != IRobotAnimationControl.RobotState.BEING_LIFTED)
            {
                _robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Same death sequence as robot type 4: the shot sound stops, the energy drops, and the object
    /// is destroyed after 0.75 seconds.
    /// </summary>
    public void onKilled( bool fromExplosive )
    {
        _robotSoundControl.stopRobotCommonSound("RobotCommonShotSound");

        addElectricityDependsOnRobotType();

        _robotAnimationControl.playAnimation("Oil Overseer_being_hit2_new_fixed", 1, AnimationInfo.Enemy.ANIMATION_FADE_SPEED * 1, WrapMode.Loop);
        StartCoroutine("waitForSecondsBeforeDestory", 0.75f);
    }
}
#endregion
