/// <summary>
/// A projectile pushed by its rigidbody (the crystal): it flies until it hits or leaves its range.
/// </summary>
public class DefaultSelfProjectileBehaviour : BaseSelfProjectileBehaviour
{
	public DefaultSelfProjectileBehaviour(ProjectileBehaviourConfig pConfig) : base(pConfig)
	{
	}
}
