/*
 * Creates one of two portal effect objects by instantiating its prefab loaded from Resources, then
 * optionally positions it and parents it.
 */
using UnityEngine;

public class PortalEffectsFactory {
	
	public enum PortalEffectType{		
		ON_COLLECT_CRYSTAL = 0,
		ON_BUY_ITEM = 1,
	}
	
	public static GameObject getGameObject(PortalEffectsFactory.PortalEffectType pType, 
											Vector3? pPos = null,
											Transform pParent = null){

		GameObject lGameObject = null;
		switch(pType){
			case PortalEffectsFactory.PortalEffectType.ON_COLLECT_CRYSTAL:
				lGameObject = createOnCollectCrystal();
				break;
			case PortalEffectsFactory.PortalEffectType.ON_BUY_ITEM:
				lGameObject	= createOnBuyItem();				
				break;
		}
		// An enum value the switch does not handle leaves the object null and returns null.
		if (lGameObject == null){
			return null;
		}
		
		if(pPos.HasValue){
			lGameObject.transform.position = pPos.Value;
		}
		
		// Position is set before parenting, and Unity keeps world position when reparenting, so
		// the given position holds.
		if(pParent != null){
			lGameObject.transform.parent = pParent;
		}
		return lGameObject;
	}

	private static GameObject createOnBuyItem(){
		return GameObject.Instantiate(Resources.Load("UIGfx/OnBuyItem/BezierBasedEffect/OnBuyItemFx")) as GameObject;
	}

	private static GameObject createOnCollectCrystal(){
		return GameObject.Instantiate(Resources.Load("UIGfx/OnCollectCrystals/onCollectCrystalsFx")) as GameObject;
	}

}
