/*
 * Impact reaction for a net projectile. It applies the projectile's power as damage, spawns an
 * energy net at the player and enters web mode by stopping the grid and the player running.
 */
using UnityEngine;

public class DrillerNetImpactProjectileBehaviour : BaseImpactProjectileBehaviour {
	
	public DrillerNetImpactProjectileBehaviour( GameObject pGameObject ) : base( pGameObject ) {
		
	}
	
	public override void onImpact( BaseSelfProjectileBehaviour pSelfProjectileBehaviour ) {

		GameGlobalVariables.LevelStats.TakeDamage( pSelfProjectileBehaviour.config.power, false, true, false );
		
		Robot10BulletMaker.CreateEnergyNet( PlayerAnimationControl.getInstance().transform.position );
		
		GridControl.getInstance().resetWebCounter();
		
		GameGlobalVariables.PLAYER_IS_IN_WEB_MODE = true;
		GridControl.getInstance().isRunning = false;
		PlayerAnimationControl.getInstance().isRunning = false;
		
		// The explosion is placed at the projectile's transform before onDestroy is called on it.
		GameObjectFactory.getGameObject( PrefabEnum.PROJECTILE_EXPLO_01, true, pSelfProjectileBehaviour.projectileBehaviour.transform.position, pSelfProjectileBehaviour.projectileBehaviour.transform.rotation, 3.5f );
		pSelfProjectileBehaviour.onDestroy();
	}	
}
