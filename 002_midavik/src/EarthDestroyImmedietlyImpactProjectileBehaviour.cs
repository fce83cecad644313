/*
 * Deals earth-device damage to the object a projectile hits, picking center or outer power values
 * for the current device level. The values go out through Unity's SendMessage, so a target with no
 * decreaseHealth method is skipped without error.
 */
using UnityEngine;

public class EarthDestroyImmedietlyImpactProjectileBehaviour : BaseImpactProjectileBehaviour
{

    public EarthDestroyImmedietlyImpactProjectileBehaviour(GameObject pGameObject) : base(pGameObject)
    {

    }

    public override void onImpact(BaseSelfProjectileBehaviour pSelfProjectileBehaviour)
    {
        Debug.Log("onImpact: EarthDestroyImmedietlyImpactProjectileBehaviour: " + _parent);
        if (_parent == null)
        {
            return;
        }

        GameElement.DecreaseHealthObject decreaseObject = new GameElement.DecreaseHealthObject();
        // The cast throws InvalidCastException unless the projectile is an
        // EarthSelfProjectileBehaviour. The hit counts as center only when _parent is that
        // projectile's earthTarget.
        bool isCenterPart = ((EarthSelfProjectileBehaviour)pSelfProjectileBehaviour).earthTarget == _parent;

        if (isCenterPart)
        {
            // All four power arrays are indexed by EARTH_DEVICE_LEVEL, so each one needs an entry
            // for every level.
            decreaseObject.normalPower = DevicesLevelValues.EARTH_DESTROY_POWER_CENTER[DevicesLevelValues.EARTH_DEVICE_LEVEL];
            decreaseObject.onShieldPower = DevicesLevelValues.EARTH_DESTORY_SHIELD_POWER_CENTER[DevicesLevelValues.EARTH_DEVICE_LEVEL];
        }
        else
        {
            decreaseObject.normalPower = DevicesLevelValues.EARTH_DESTROY_POWER[DevicesLevelValues.EARTH_DEVICE_LEVEL];
            decreaseObject.onShieldPower = DevicesLevelValues.EARTH_DESTORY_SHIELD_POWER[DevicesLevelValues.EARTH_DEVICE_LEVEL];
        }


        _parent.SendMessage("decreaseHealth", decreaseObject, SendMessageOptions.DontRequireReceiver);
    }

}
