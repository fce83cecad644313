/*
 * Applies the swarm bot's melee hits and drives its per-tick AI. initValues builds
 * InternalBulletMakerMeleeAndShoters once with asyncUpdate as its callback, which runs the robot's
 * pathfinding update and forces idle while any menu is open. shootStarts records the hit, drains
 * player energy and resets the attack interval that gates the next attack animation.
 */
using UnityEngine; 
using System.Collections;

public class Robot12BulletMaker : IRobotBulletMakerInternal_mb, IRobotBulletMaker {
	
	float _countNextViewUpdate;
	
	public Robot12BulletMaker(){
		
	}
	
	/// <summary>
	/// Repeat calls return early, so one internal bullet maker exists.
	/// </summary>
	public void initValues(){
		if (_internalBulletMaker != null)
			return;
		
		_myID = 10001;
		_internalBulletMaker = new InternalBulletMakerMeleeAndShoters(gameObject, asyncUpdate);
	}
	
	public void asyncUpdate(){
		_internalBulletMaker.iRobotControl.asyncPathFindingUpdateCalledFromAStarEnemyController();
		if (_internalBulletMaker.robotControl.killed) return;

		// While a menu is open the attack pose is saved, the robot idles and the get-hit timer
		// does not advance.
		if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")){
			//if its shooting then remember during which moment it stopped shooting.
			if (_internalBulletMaker.robotAnimationControl.robotCurrentState == IRobotAnimationControl.RobotState.ATTACKING) {
				_internalBulletMaker.robotAnimationControl.rememberCurrentShootAnimationPosition();
			}
				
			//go on idle since you have to stop shooting.
			_internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.IDLE;
			return; //dont update
		}
		//update global time 
		_internalBulletMaker.countTimeToNextGetHitAnimation -= Time.deltaTime;
	}
	
	public void shootStarts(){
		JSCallControl.statistics.enemiesStatistic[9].energy_drained += GamePlay.Enemy.ROBOT12FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)];
		_internalBulletMaker.robotSoundControl.playSoundAlt("Attack", -1, false, false, false, false);

		decreaseResources(GamePlay.Enemy.ROBOT12FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)]);
		_internalBulletMaker.robotAnimationControl.countAttackInterval = GamePlay.Enemy.ROBOT12_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];
		// The player's hit sound follows 0.2 seconds later.
		StartCoroutine("waitBeforePlayGetHitByMeele", 0.2f);	
	}
	
		
	
	private IEnumerator waitBeforePlayGetHitByMeele (float delay){
		yield return new WaitForSeconds(delay);
		_internalBulletMaker.playPlayerHitByMeleeSound();
	}
	

	
	public void shootStops(){
		
	}
	
	/// <summary>
	/// No damage under the god-mode revive cheat or while this robot is stunned; a true from
	/// TakeDamage is counted as a kill.
	/// </summary>
	private void decreaseResources(float energyDecreaseValue){
		if (GameGlobalVariables.Cheats.GOD_MODE_REVIVE)
			return;
		if (_internalBulletMaker.robotControl.stunTime > 0f) //stunned enemies, cannot hit player ...
			return;
		
		JSCallControl.statistics.enemiesStatistic[9].hit ++;
		
		JSCallControl.statistics.enemiesStatistic[9].energy_drained += energyDecreaseValue;
				
		_internalBulletMaker.playerAnimationControl.getHitByProjectile(true);
		if (GameGlobalVariables.LevelStats.TakeDamage(energyDecreaseValue, true, false, false)){
			JSCallControl.statistics.enemiesStatistic[9].killed ++;
		}		
		GameStatsManager.getInstance().onHIT();  
	}
	
}
