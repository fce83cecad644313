/*
 * A pooler decorator for dropped items. On hide it gives the IDropItem component its prefab enum
 * and destroys any iTween components on the object. On use it activates the object and sends it
 * initBase before the wrapped methods run.
 */
using UnityEngine;

public class DropItemPoolerMethods : PoolerMethodsDecorator {
	
	#region Constructors
	
	public DropItemPoolerMethods() {}
	
	public DropItemPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	#endregion
	#region Base override
	
	public override void actionOnHideElement( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		IDropItem _component = pGameObject.GetComponent<IDropItem>();
		_component.assignPrefabEnum( this._prefabEnum );
		
		// Every iTween component is destroyed, so no tween from the last use stays on the object
		// for the next one.
		iTween [] itweens = pGameObject.GetComponents<iTween>();

		for (int i = 0; i < itweens.Length; i++) {
		    Object.Destroy(itweens[i]);		
		}
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnHideElement( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		if( !pGameObject.activeSelf ) {
			pGameObject.SetActive( true );
		}
		
		IDropItem _component = pGameObject.GetComponent<IDropItem>();
		_component.SendMessage( "initBase" );		
		
		base.actionOnUseElement( pGameObject );
	}
	
	#endregion
	#region Helper methods
	
	
	#endregion
}
