using UnityEngine;

/// <summary>
/// Component on every projectile (crystal, water, earth crack, wind, robot bullets). It hands the
/// frame, the hits and the pause to the projectile's self behaviour set by init; run starts the
/// self behaviour's own movement (a projectile pushed by its rigidbody needs no run).
/// </summary>
public class ProjectileBehaviour : FMonoBehaviour
{
	public BaseSelfProjectileBehaviour _selfBehaviour;

	/// <summary>
	/// A pooled projectile is reused, so init replaces the behaviour of its previous flight.
	/// </summary>
	public void init(BaseSelfProjectileBehaviour pSelfBehaviour)
	{
		_selfBehaviour = pSelfBehaviour;
		_selfBehaviour.onInit(this);
	}

	public void run()
	{
		if (_selfBehaviour != null)
			_selfBehaviour.onRun();
	}

	private void Update()
	{
		if (_selfBehaviour != null)
			_selfBehaviour.onUpdate(Time.deltaTime);
	}

	private void OnTriggerEnter(Collider pOther)
	{
		if (_selfBehaviour != null)
			_selfBehaviour.onHit(pOther.gameObject);
	}

	private void OnCollisionEnter(Collision pCollision)
	{
		if (_selfBehaviour != null)
			_selfBehaviour.onHit(pCollision.gameObject);
	}

	public override void cleanBeforeAdditingToPooler()
	{
		base.cleanBeforeAdditingToPooler();
		_selfBehaviour = null;
	}
}
