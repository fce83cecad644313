using UnityEngine;

/// <summary>
/// Wind hitting a robot: the robot is lifted and stomped down (RobotControl.onWindReact).
/// </summary>
public class WindRobotImpactProjectileBehaviour : BaseImpactProjectileBehaviour
{
	public WindRobotImpactProjectileBehaviour(GameObject pGameObject) : base(pGameObject)
	{
	}

	public override void onImpact(BaseSelfProjectileBehaviour pSelfProjectileBehaviour)
	{
		if (_parent == null)
		{
			return;
		}
		_parent.SendMessage("onWindReact", SendMessageOptions.DontRequireReceiver);
	}
}
