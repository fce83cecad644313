using UnityEngine;

/// <summary>
/// For objects the wind cannot move (NPCs, ground triggers, cell slots): the wind projectile just
/// ends on them.
/// </summary>
public class WindDestroyImmedietlyImpactProjectBehaviour : BaseImpactProjectileBehaviour
{
	public WindDestroyImmedietlyImpactProjectBehaviour(GameObject pGameObject) : base(pGameObject)
	{
	}

	public override void onImpact(BaseSelfProjectileBehaviour pSelfProjectileBehaviour)
	{
		pSelfProjectileBehaviour.onDestroy();
	}
}
