using UnityEngine;

//Extending InteractiveEeement is useless - there are more players on map
public class InteractivePlayer : IInteractiveObject {
	public InteractivePlayer(int pId, int pType, int pRotation, GameObject pGameObject)
		: base(pId, pType, pRotation, pGameObject) {
		// Driller net projectiles get their own impact behaviour for players.
		_astarInternaltype = AStarInternalType.PLAYER;
		registerSpecificProjectileImpactBehaviour(new DrillerNetImpactProjectileBehaviour(pGameObject), ProjectileImpactBehaviourType.DRILLERS_NET);
	}
}
