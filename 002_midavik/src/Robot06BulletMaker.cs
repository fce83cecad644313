/*
 * Drives the type 6 robot's melee attack. Start builds an InternalBulletMakerMeleeAndShoters and
 * gives it asyncUpdate as the callback it runs later. asyncUpdate advances pathfinding and counts
 * down the get-hit animation timer. shootStarts drains the player's energy, resets the attack
 * interval and plays the player's melee-hit sound after 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class Robot06BulletMaker : IRobotBulletMakerInternal_mb, IRobotBulletMaker
{
    void Start()
    {
        initMyId();
        // asyncUpdate is handed to the internal maker as a callback, and the other methods here
        // read robot, sound and animation controls through _internalBulletMaker.
        _internalBulletMaker = new InternalBulletMakerMeleeAndShoters(this.gameObject, asyncUpdate);
    }

    void OnDestroy()
    {
        _internalBulletMaker.clean();
    }

    public void asyncUpdate()
    {
        // The pathfinding update runs before the killed and menu checks, so it keeps advancing for
        // a killed robot and while a menu is open.
        _internalBulletMaker.iRobotControl.asyncPathFindingUpdateCalledFromAStarEnemyController();

        if (_internalBulletMaker.robotControl.killed)
        {
            return;
        }

        if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
        {
            return;
        }

        // This countdown only runs while the robot is alive and no menu is open, and it can go
        // below zero.
        _internalBulletMaker.countTimeToNextGetHitAnimation -= Time.deltaTime;
    }

    public void shootStarts()
    {
        _internalBulletMaker.robotSoundControl.playSoundAlt("MeleeAttack", -1, false,false,false,false);
        // Per-robot values come from the Enemy tables at the index that getMyIDInArray returns for
        // this robot's id.
        decreaseResources(GamePlay.Enemy.ROBOT06FIREPOWER[GamePlay.Enemy.getMyIDInArray(_myID)]);
        _internalBulletMaker.robotAnimationControl.countAttackInterval = GamePlay.Enemy.ROBOT06_ATTACK_INTERVAL[GamePlay.Enemy.getMyIDInArray(_myID)];
        StartCoroutine("waitBeforePlayGetHitByMeele", 0.2f);
    }
    
    IEnumerator waitBeforePlayGetHitByMeele(float delay)
    {
        yield return new WaitForSeconds(delay);
        _internalBulletMaker.playPlayerHitByMeleeSound();
    }
    
    public void shootStops()
    {
        _internalBulletMaker.robotSoundControl.stopSoundAlt("MeleeAttack");
    }

    /// <summary>
    /// God mode or an active stun skips everything here, so neither damage nor any statistic is
    /// recorded. Statistics for this robot go to enemiesStatistic slot 3, and a kill is counted
    /// only when TakeDamage returns true.
    /// </summary>
    private void decreaseResources(float energyDecreaseValue)
    {
        if (GameGlobalVariables.Cheats.GOD_MODE_REVIVE == true)
            return;
        
        if (_internalBulletMaker.robotControl.stunTime > 0)
            return;
		
        JSCallControl.statistics.enemiesStatistic[3].hit++;
        JSCallControl.statistics.enemiesStatistic[3].energy_drained += energyDecreaseValue;
		
        _internalBulletMaker.playerAnimationControl.getHitByProjectile(false);

        if (GameGlobalVariables.LevelStats.TakeDamage(energyDecreaseValue,false,false,false) == true)
        {
            JSCallControl.statistics.enemiesStatistic[3].killed++;
        }

        GameStatsManager.getInstance().onHIT();
	}
}
