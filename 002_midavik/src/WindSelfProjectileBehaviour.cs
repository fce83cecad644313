using UnityEngine;

/// <summary>
/// The wind projectile: once run it moves config.force units a second along config.dir (kept
/// flat) until it hits or leaves its range. Robots it hits are lifted (WindRobotImpactProjectileBehaviour).
/// </summary>
public class WindSelfProjectileBehaviour : BaseSelfProjectileBehaviour
{
	public WindSelfProjectileBehaviour(ProjectileBehaviourConfig pConfig, ProjectileBehaviour pProjectileBehaviour) : base(pConfig, pProjectileBehaviour)
	{
	}

	public override void onUpdate(float pDeltaTime)
	{
		if (_isRunning && !_isPaused && !_isDestroyed)
		{
			Vector3 lDir = config.dir;
			lDir.y = 0;
			projectileBehaviour.transform.position += lDir.normalized * config.force * pDeltaTime;
		}
		base.onUpdate(pDeltaTime);
	}
}
