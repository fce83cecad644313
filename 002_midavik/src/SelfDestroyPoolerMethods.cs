using UnityEngine;

/// <summary>
/// Decorator that ensures a SelfDestroy component and rearms it each time the object is used.
/// </summary>
public class SelfDestroyPoolerMethods : PoolerMethodsDecorator {
	
	#region Constructors
	
	public SelfDestroyPoolerMethods() {}
	
	public SelfDestroyPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	#endregion
	#region Base override
	
	public override void actionOnHideElement( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		SelfDestroy _comp = pGameObject.GetComponent<SelfDestroy>();
		if( _comp == null ) {
			_comp = pGameObject.AddComponent<SelfDestroy>();
		}
		_comp.assignPrefabEnum( this._prefabEnum );
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnHideElement( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		// to proper emit events (such as recursive OnDestroy for parent) the object needs to get activated
		base.actionOnUseElement( pGameObject );
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		SelfDestroy _comp = pGameObject.GetComponent<SelfDestroy>();
		if(_comp != null) {
			// Forces the object active even though the previous state is restored right after,
			// which may deactivate it again.
			pGameObject.SetActive( true );
			_comp.initSelfDestroy();
		}
        
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();	
	}
	
	#endregion
	#region Helper methods
	
	
	#endregion
}
