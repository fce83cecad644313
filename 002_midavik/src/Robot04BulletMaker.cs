using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Exact behaviour depends on the name of the class de facto.
///  E.g. if the name of the class is Robot01BulletMaker, then
/// this script will be used on the robot of type 1.
/// The higher the number, the higher the level is in general. 
/// </summary>
public class Robot04BulletMaker : IRobotBulletMakerInternal_mb, IRobotBulletMaker
{

#region interface

	void Start ()
	{
        //common code, don't modify these lines below at all costs

		initMyId();
		
		//it generates a path when a robot decides to follow the player (sometimes a robot is not allowed to follow the player)

        _internalBulletMaker = new InternalBulletMakerMeleeAndShoters(gameObject, asyncUpdate);	
	}


	/// <summary>
	// this methos is a callback called on aStar every pathUpdateFrequency seconds
    //the reaseon for this is separating communication with pathfinding system (which can be heavy) from the framerate.
	/// </summary>
	public void asyncUpdate()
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
            // Leaving the overlay menu should resume the attack where it stopped, so the shoot
            // animation position is saved before the state is forced away from ATTACKING.
            if (_internalBulletMaker.robotAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.ATTACKING)
            {
                _internalBulletMaker.robotAnimationControl.rememberCurrentShootAnimationPosition();
            }
           
            // Forcing WALKING stops the attack branch from running while any menu is open;
            // returning here also freezes the get-hit countdown below.
            _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.WALKING;
            return;
        }

        // Counted down only on frames where no menu is open and the robot is alive.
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
        _internalBulletMaker.robotSoundControl.playSoundAlt("MeleeAttack");

        // The 1.3 margin widens the configured melee distance, so with a distance of 1.5 the
        // player is hit anywhere closer than 2.8 units.
        bool isInMeleRange = Vector3.Distance(_internalBulletMaker.player.position, transform.position) < _internalBulletMaker.iRobotControl.getPathFindingBehaviour().enemyInternalSettings.meleeAttackDistance + 1.3f;

        if (isInMeleRange)
        {
            // Damage is applied only in range, but the sound and the attack interval below are set
            // on every swing, even a miss.
            decreaseResources(GamePlay.Enemy.ROBOT04FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)]);
        }

        // The attack interval is reset on each swing; the animation control counts it down and
        // plays idle between attacks until it reaches zero.
        _internalBulletMaker.robotAnimationControl.countAttackInterval = GamePlay.Enemy.ROBOT04_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];

        if (isInMeleRange)
        {
            // The 0.2 second delay lets the hit sound follow the swing sound instead of playing on
            // the same frame.
            StartCoroutine("waitBeforePlayGetHitByMeele", 0.2f);
        }
    }

    /// <summary>
    /// Started by name, so the method name must match the string passed to StartCoroutine.
    /// </summary>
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

    //from this point there is the whole logic behind shooting
    private void decreaseResources( float energyDecreaseValue )
    {
        // No damage and no statistics while the god mode revive cheat is set.
        if (GameGlobalVariables.Cheats.GOD_MODE_REVIVE)
        {
            return;
        }

        // A stunned robot deals no damage even when its attack animation still fires the event.
        if (_internalBulletMaker.robotControl.stunTime > 0)
        {
            return;
        }

        //you don't want to attack player when there is an overlay menu
        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            return;
        }


        // Statistics slot 3 belongs to this robot type; it must match the slot used in
        // Robot04Control.
        JSCallControl.statistics.enemiesStatistic[3].hit++;
        JSCallControl.statistics.enemiesStatistic[3].energy_drained += energyDecreaseValue;

        _internalBulletMaker.playerAnimationControl.getHitByProjectile(true);


        // The kill statistic is counted only when this hit empties the player's energy.
        bool isDead = GameGlobalVariables.LevelStats.TakeDamage(energyDecreaseValue, true, false, false);
        if (isDead)
        {
            JSCallControl.statistics.enemiesStatistic[3].killed++;
        }


        GameStatsManager.getInstance().onHIT();
    }
}
