/*
 * A pooler decorator for the first time a pooled object is hidden. It adds one component of each
 * configured type to the object and gives the IPoolable ones the pool's prefab enum. Then it
 * passes the object on to the wrapped pooler methods.
 */
using System;
using UnityEngine;

public class ComponentAttacherPoolerMethods : PoolerMethodsDecorator {
	
	#region Field
	
	private Type[] _componentTypes;
	
	#endregion
	#region Constructors
	
	public ComponentAttacherPoolerMethods() {}
	
	/// <summary>
	/// These types are the ones actionOnFirstHiding adds; the constructors without pTypes leave the
	/// list null.
	/// </summary>
	public ComponentAttacherPoolerMethods( Type[] pTypes ) {
		this._componentTypes = pTypes;
	}
	
	public ComponentAttacherPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	public ComponentAttacherPoolerMethods( Type[] pTypes, IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {
		this._componentTypes = pTypes;
	}
	
	#endregion
	#region Base override
	
	public override void actionOnFirstHiding( GameObject pGameObject ) {
		
		if( this._componentTypes == null ) {
			Debug.LogError( "_componentTypes can't be null!" );
		}
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );		
		
		Component _tmpComponent = null;
		foreach( Type _tmpType in this._componentTypes) {
			_tmpComponent = pGameObject.AddComponent( _tmpType );
			// Only IPoolable components learn their prefab enum; other added components are left
			// as created.
			if( _tmpComponent is IPoolable ) {
				(_tmpComponent as IPoolable).assignPrefabEnum( this._prefabEnum );
			}	
		}
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnFirstHiding( pGameObject );
	}
	
	#endregion
	#region Helper methods
	
	
	#endregion
}
