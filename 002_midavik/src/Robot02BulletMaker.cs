/*
 * Gives this melee-only robot its attack. Start builds an InternalBulletMakerMeleeAndShoters and
 * hands it asyncUpdate as a callback, and all later state is read through that helper. shootStarts
 * runs one melee swing. It checks the range, drains the player's energy through decreaseResources,
 * resets the attack cooldown, and delays the hit sound. Statistics go to enemiesStatistic slot 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Robot02BulletMaker:IRobotBulletMakerInternal_mb, IRobotBulletMaker
{
	#region IRobotBulletMakerInternal implementation
	private void Start()
	{
		_myID                 = 85;
		// asyncUpdate is handed over as a delegate, so the helper decides when it runs.
		_internalBulletMaker  = new InternalBulletMakerMeleeAndShoters(this.gameObject, asyncUpdate);
	}
	
	
	#endregion

	#region IRobotBulletMaker implementation
	public void asyncUpdate()
	{
		// The pathfinding update runs before the killed check, so it still runs for a dead robot.
		_internalBulletMaker.iRobotControl.asyncPathFindingUpdateCalledFromAStarEnemyController();
		
		if(_internalBulletMaker.robotControl.killed)
		{
			return;
		}
			
		// While any menu is open the robot is forced to IDLE, and the get-hit countdown below does
		// not advance.
		if(GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")) 
		{
			_internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
			return;
		}
		
		_internalBulletMaker.countTimeToNextGetHitAnimation 				-= Time.deltaTime;
	}

	public void shootStarts()
	{
		_internalBulletMaker.robotSoundControl.playSoundAlt("MeleeAttack", -1, false, false, false, false);
		
		// The hit test adds 1.3 to the configured melee distance. With meleeAttackDistance 2.0, a
		// player 3.2 units away is hit and one 3.4 away is not.
		bool playerGetHit = Vector3.Distance(_internalBulletMaker.player.position,this.transform.position) < (_internalBulletMaker.iRobotControl.getPathFindingBehaviour().enemyInternalSettings.meleeAttackDistance + 1.3f);
		
		if(playerGetHit)
		{
			decreaseResources(GamePlay.Enemy.ROBOT02FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)]);
		}
		
		// The cooldown is reset after every swing, hit or miss.
		_internalBulletMaker.robotAnimationControl.countAttackInterval 		= GamePlay.Enemy.ROBOT02_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];
		
		if(playerGetHit)
		{
			// The string form of StartCoroutine is used, which lets the coroutine be stopped by
			// name. The hit sound comes 0.2 s after the swing.
			StartCoroutine("waitBeforePlayGetHitByMeele",0.2f);
		}
	}
	
	IEnumerator waitBeforePlayGetHitByMeele(float delay)
	{
		yield return new WaitForSeconds(delay);
		_internalBulletMaker.playPlayerHitByMeleeSound();
	}

	public void shootStops()
	{
	}

	#endregion
	
	
	
	
	
	
	//***********************************************************************************
	//***********************************************************************************
	// PRIVATE
	//***********************************************************************************
	//***********************************************************************************
	
	
	private void decreaseResources(float energyDecreaseValue)
	{
		// With the god-mode cheat on, no damage is taken and no statistics are counted.
		if(GameGlobalVariables.Cheats.GOD_MODE_REVIVE)
		{
			return;
		}
		
		// A stunned robot deals no damage, even if the swing animation fires.
		if(_internalBulletMaker.robotControl.stunTime > 0.0f)
		{
			return;
		}
		
		JSCallControl.statistics.enemiesStatistic[0].hit 					+= 1;
		JSCallControl.statistics.enemiesStatistic[0].energy_drained 		+= energyDecreaseValue;
				
		_internalBulletMaker.playerAnimationControl.getHitByProjectile(false);
		
		// TakeDamage returning true is counted as this robot killing the player.
		if(GameGlobalVariables.LevelStats.TakeDamage(energyDecreaseValue, true))
		{
			JSCallControl.statistics.enemiesStatistic[0].killed				+= 1;
		}
		
		GameStatsManager.getInstance().onHIT();
	}
}
