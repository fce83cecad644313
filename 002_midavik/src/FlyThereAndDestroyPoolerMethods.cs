/*
 * A pooler decorator that keeps a FlyThereAndDestroy component's flight settings across reuse.
 * Each hide records the component's time and angular speed and sets its prefab enum. Each use
 * writes those values back, sets the start angle to zero and clears the destroyed flag. The object
 * is briefly activated for both steps.
 */
using UnityEngine;

public class FlyThereAndDestroyPoolerMethods : PoolerMethodsDecorator {
	
	#region Constants
	
	// cached start angle, it shouldn't be changed
	private const float _startAngle = 0f;
	
	#endregion
	#region Fields
	
	/// <summary>
	/// Shared by all objects this instance serves, these hold the values of the most recently
	/// hidden object.
	/// </summary>
	private float _time;
	private float _angularSpeed;
	
	#endregion
	#region Constructors
	
	public FlyThereAndDestroyPoolerMethods() {}
	
	public FlyThereAndDestroyPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	#endregion
	#region Base override
	
	public override void actionOnHideElement( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		FlyThereAndDestroy _flyThereAndDestroy = pGameObject.GetComponent<FlyThereAndDestroy>();
		
		if( _flyThereAndDestroy != null ) {
			this._time 			= _flyThereAndDestroy.time;
			this._angularSpeed	= _flyThereAndDestroy.angularSpeed;
			_flyThereAndDestroy.assignPrefabEnum( this._prefabEnum );
		}
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnHideElement( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		FlyThereAndDestroy _flyThereAndDestroy = pGameObject.GetComponent<FlyThereAndDestroy>();
		
		if( _flyThereAndDestroy != null ) {
			_flyThereAndDestroy.time 		= this._time;
			_flyThereAndDestroy.angularSpeed	= this._angularSpeed;
			_flyThereAndDestroy.startAngle		= FlyThereAndDestroyPoolerMethods._startAngle;
			// This clears the destroyed state left over from the previous use.
			_flyThereAndDestroy.setIsDestroyed( false );
		}
		
		GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnUseElement( pGameObject );
	}
	
	#endregion
}
