using UnityEngine;

/// <summary>
/// A robot's bullet, pushed by its rigidbody. It hurts only the player: a hit on the player is
/// ranged damage of config.power (through the player's impact behaviour when one is registered
/// for config.impactType); anything else in the config.layer mask just stops it.
/// </summary>
public class RobotSelfProjectileBehaviour : BaseSelfProjectileBehaviour
{
	public RobotSelfProjectileBehaviour(ProjectileBehaviourConfig pConfig, ProjectileBehaviour pProjectileBehaviour) : base(pConfig, pProjectileBehaviour)
	{
	}

	protected override void onDefaultImpact(GameObject pTarget)
	{
		MBInteractiveObject lInteractive = pTarget.GetComponent<MBInteractiveObject>();
		if (lInteractive == null || !(lInteractive.interactiveObject is InteractivePlayer))
			return;

		GameGlobalVariables.LevelStats.TakeDamage(config.power, false, true, false);
		PlayerAnimationControl.getInstance().getHitByProjectile(false);
	}
}
