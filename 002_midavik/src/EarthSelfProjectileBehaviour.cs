/*
 * Moves a ground-level projectile each frame and, on its first valid hit, strikes the object it
 * hit and every interactive object around it, then destroys itself. onInit clears earthTarget, so
 * a reused projectile starts with no impact centre. strike lets the target's own impact behaviour
 * for config.impactType handle the hit, and uses onDefaultImpact when there is none.
 */
using UnityEngine;

/// <summary>
/// The earth crack: once run it runs along the ground, config.force units a second along
/// config.dir. The first object it hits is the centre of the impact (earthTarget); every
/// interactive object within DevicesLevelValues.EARTH_IMPACT_AREA tiles of it is struck too.
/// </summary>
public class EarthSelfProjectileBehaviour : BaseSelfProjectileBehaviour
{
	public GameObject earthTarget;

	public EarthSelfProjectileBehaviour(ProjectileBehaviourConfig pConfig, ProjectileBehaviour pProjectileBehaviour) : base(pConfig, pProjectileBehaviour)
	{
	}

	public override void onInit(ProjectileBehaviour pProjectileBehaviour)
	{
		base.onInit(pProjectileBehaviour);
		earthTarget = null;
	}

	public override void onUpdate(float pDeltaTime)
	{
		if (_isRunning && !_isPaused && !_isDestroyed)
		{
			Vector3 lDir = config.dir;
			// Dropping y keeps the crack level: dir (3, 5, 4) becomes (3, 0, 4), normalized (0.6,
			// 0, 0.8), so force 10 over 0.1 s moves it by (0.6, 0, 0.8).
			lDir.y = 0;
			projectileBehaviour.transform.position += lDir.normalized * config.force * pDeltaTime;
		}
		base.onUpdate(pDeltaTime);
	}

	public override void onHit(GameObject pTarget)
	{
		if (_isDestroyed || pTarget == null || isOwner(pTarget))
			return;
		// config.layer is a bit mask: an object on layer 8 passes only if bit 256 is set.
		if ((config.layer & (1 << pTarget.layer)) == 0)
			return;

		MBInteractiveObject lCenter = findInteractiveObject(pTarget);
		earthTarget = lCenter != null ? lCenter.gameObject : pTarget;

		strike(earthTarget);
		Collider[] lAround = Physics.OverlapSphere(earthTarget.transform.position, DevicesLevelValues.EARTH_IMPACT_AREA);
		// Several colliders found by the sphere can lead to the same object; this list keeps each
		// object to one strike.
		System.Collections.Generic.List<GameObject> lStruck = new System.Collections.Generic.List<GameObject>();
		lStruck.Add(earthTarget);
		for (int i = 0; i < lAround.Length; i++)
		{
			MBInteractiveObject lInteractive = findInteractiveObject(lAround[i].gameObject);
			if (lInteractive == null || lStruck.Contains(lInteractive.gameObject) || isOwner(lInteractive.gameObject))
				continue;
			lStruck.Add(lInteractive.gameObject);
			strike(lInteractive.gameObject);
		}

		onDestroy();
	}

	private void strike(GameObject pTarget)
	{
		MBInteractiveObject lInteractive = pTarget.GetComponent<MBInteractiveObject>();
		BaseImpactProjectileBehaviour lImpact = null;
		if (lInteractive != null && lInteractive.interactiveObject != null)
			lImpact = lInteractive.interactiveObject.getProjectileImpactBehaviour(config.impactType);

		if (lImpact != null)
			lImpact.onImpact(this);
		else
			onDefaultImpact(pTarget);
	}
}
