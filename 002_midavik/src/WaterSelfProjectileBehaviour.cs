/// <summary>
/// The water projectile, pushed by its rigidbody; robots it hits react through
/// WaterRobotImpactProjectileBehaviour.
/// </summary>
public class WaterSelfProjectileBehaviour : BaseSelfProjectileBehaviour
{
	public WaterSelfProjectileBehaviour(ProjectileBehaviourConfig pConfig) : base(pConfig)
	{
	}
}
