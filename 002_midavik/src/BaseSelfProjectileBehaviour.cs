using UnityEngine;

/// <summary>
/// What a projectile does by itself during its flight: it ends after config.maxRange, ignores its
/// owner and every layer outside the config.layer mask, and on a hit hands the target to the
/// impact behaviour the target registered for config.impactType (IInteractiveObject); a target
/// without one gets the projectile's default impact.
/// </summary>
public class BaseSelfProjectileBehaviour
{
	public ProjectileBehaviourConfig config;
	public ProjectileBehaviour projectileBehaviour;

	protected Vector3 _startPosition;
	protected bool _isPaused;
	protected bool _isRunning;
	protected bool _isDestroyed;

	public BaseSelfProjectileBehaviour(ProjectileBehaviourConfig pConfig, ProjectileBehaviour pProjectileBehaviour = null)
	{
		config = pConfig;
		projectileBehaviour = pProjectileBehaviour;
	}

	public virtual void onInit(ProjectileBehaviour pProjectileBehaviour)
	{
		projectileBehaviour = pProjectileBehaviour;
		_startPosition = projectileBehaviour.transform.position;
		_isPaused = false;
		_isRunning = false;
		_isDestroyed = false;
	}

	public virtual void onRun()
	{
		_isRunning = true;
	}

	public virtual void onUpdate(float pDeltaTime)
	{
		if (_isPaused || _isDestroyed)
			return;

		if (config.maxRange > 0 && Vector3.Distance(_startPosition, projectileBehaviour.transform.position) > config.maxRange)
			onDestroy();
	}

	public virtual void onHit(GameObject pTarget)
	{
		if (_isDestroyed || pTarget == null || isOwner(pTarget))
			return;

		if ((config.layer & (1 << pTarget.layer)) == 0)
			return;

		BaseImpactProjectileBehaviour lImpact = null;
		MBInteractiveObject lInteractive = findInteractiveObject(pTarget);
		if (lInteractive != null && lInteractive.interactiveObject != null)
			lImpact = lInteractive.interactiveObject.getProjectileImpactBehaviour(config.impactType);

		if (lImpact != null)
			lImpact.onImpact(this);
		else
			onDefaultImpact(lInteractive != null ? lInteractive.gameObject : pTarget);

		onDestroy();
	}

	/// <summary>
	/// Damages a target that has no impact behaviour for this projectile by config.power and
	/// config.shieldPower.
	/// </summary>
	protected virtual void onDefaultImpact(GameObject pTarget)
	{
		GameElement.DecreaseHealthObject lDecreaseObject = new GameElement.DecreaseHealthObject();
		lDecreaseObject.normalPower = config.power;
		lDecreaseObject.onShieldPower = config.shieldPower;
		lDecreaseObject.skillType = getSkillType();
		lDecreaseObject.waterProjectile = config.impactType == ProjectileImpactBehaviourType.WATER;
		lDecreaseObject.earthProjectile = config.impactType == ProjectileImpactBehaviourType.EARTH;
		pTarget.SendMessage("decreaseHealth", lDecreaseObject, SendMessageOptions.DontRequireReceiver);
	}

	protected DecreaseHealthType getSkillType()
	{
		switch (config.impactType)
		{
			case ProjectileImpactBehaviourType.CRYSTAL: return DecreaseHealthType.CRYSTAL;
			case ProjectileImpactBehaviourType.WATER: return DecreaseHealthType.WATER;
			case ProjectileImpactBehaviourType.EARTH: return DecreaseHealthType.EARTH;
			case ProjectileImpactBehaviourType.WIND: return DecreaseHealthType.WIND;
			default: return DecreaseHealthType.NONE;
		}
	}

	/// <summary>
	/// Ends the flight: the projectile goes back to its pool (or is destroyed when it has none).
	/// A second call does nothing.
	/// </summary>
	public virtual void onDestroy()
	{
		if (_isDestroyed)
			return;
		_isDestroyed = true;
		_isRunning = false;

		if (projectileBehaviour != null)
			projectileBehaviour.removeSelf();
	}

	public virtual void onPause()
	{
		_isPaused = true;
	}

	public virtual void onResume()
	{
		_isPaused = false;
	}

	protected bool isOwner(GameObject pTarget)
	{
		return config.owner != null && pTarget.transform.root == config.owner.transform.root;
	}

	protected static MBInteractiveObject findInteractiveObject(GameObject pTarget)
	{
		for (Transform lCurrent = pTarget.transform; lCurrent != null; lCurrent = lCurrent.parent)
		{
			MBInteractiveObject lInteractive = lCurrent.GetComponent<MBInteractiveObject>();
			if (lInteractive != null)
				return lInteractive;
		}
		return null;
	}
}
