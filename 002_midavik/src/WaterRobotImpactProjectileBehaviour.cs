using UnityEngine;

/// <summary>
/// Water hitting a robot: the projectile's power and shield power, and a stun of the water
/// device's stun time.
/// </summary>
public class WaterRobotImpactProjectileBehaviour : BaseImpactProjectileBehaviour
{
	public WaterRobotImpactProjectileBehaviour(GameObject pGameObject) : base(pGameObject)
	{
	}

	public override void onImpact(BaseSelfProjectileBehaviour pSelfProjectileBehaviour)
	{
		if (_parent == null)
		{
			return;
		}

		GameElement.DecreaseHealthObject decreaseObject = new GameElement.DecreaseHealthObject();
		decreaseObject.normalPower = pSelfProjectileBehaviour.config.power;
		decreaseObject.onShieldPower = pSelfProjectileBehaviour.config.shieldPower;
		decreaseObject.waterProjectile = true;
		decreaseObject.skillType = DecreaseHealthType.WATER;
		decreaseObject.stunTime = DevicesLevelValues.WATER_STUN_TIME[DevicesLevelValues.WATER_DEVICE_LEVEL];
		_parent.SendMessage("decreaseHealth", decreaseObject, SendMessageOptions.DontRequireReceiver);
	}
}
