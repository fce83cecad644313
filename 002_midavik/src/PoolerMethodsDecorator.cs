using UnityEngine;

/// <summary>
/// Base decorator: by default forwards every pooler call to the wrapped methods, and does nothing
/// when none is wrapped.
/// </summary>
public class PoolerMethodsDecorator : BasePoolerMethods {
	
	#region Fields
	
	protected IPoolerMethods _innerPoolerMethods;
	
	#endregion
	#region Constructors
	
	public PoolerMethodsDecorator() {}
	
	public PoolerMethodsDecorator( IPoolerMethods pInnerPoolerMethods ) {
		this._innerPoolerMethods = pInnerPoolerMethods;
	}
	
	#endregion
	#region Base override
	
	// Ugly but as this class is meant to be a decorator, it needs to propagate setters to its wrapped object.
	// When it's only one level of decorators, this is no problem, but with more than one, all the other decorators' setters won't be called
	
	public override void setPrefabEnum( PrefabEnum pPrefabEnum ) {
		// Setting the enum on this level and then the inner level lets every decorator in the
		// chain read _prefabEnum.
		base.setPrefabEnum( pPrefabEnum );
		if( this._innerPoolerMethods != null ) {
			this._innerPoolerMethods.setPrefabEnum( pPrefabEnum );
		}
	}
	
	public override void setPoolerContainer( FPool<GameObject> pPool ) {
		base.setPoolerContainer( pPool );
		if( this._innerPoolerMethods != null ) {
			this._innerPoolerMethods.setPoolerContainer( pPool );
		}
	}
	
	public override void actionOnFirstHiding( GameObject pGameObject ) {
		if( this._innerPoolerMethods != null ) {
			this._innerPoolerMethods.actionOnFirstHiding( pGameObject );
		}
	}
	
	public override void actionOnHideElement( GameObject pGameObject ) {
		if( this._innerPoolerMethods != null ) {
			this._innerPoolerMethods.actionOnHideElement( pGameObject );
		}
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		if( this._innerPoolerMethods != null ) {
			this._innerPoolerMethods.actionOnUseElement( pGameObject );
		}
	}
	
	/// <summary>
	/// Returns null when there is no inner method, so the outermost decorator must wrap something
	/// that can create objects.
	/// </summary>
	public override GameObject actionWhenPoolIsEmpty() {
	
		if( this._innerPoolerMethods != null ) {
			return this._innerPoolerMethods.actionWhenPoolIsEmpty();
		}
		
		return null;
	}
	
	#endregion
}
