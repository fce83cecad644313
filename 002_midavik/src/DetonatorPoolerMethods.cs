/*
 * A pooler decorator for Detonator explosion objects. On each hide it sets the Detonator's prefab
 * enum, clears explodeOnStart and sets its destroy time, which is 4 seconds unless a constructor
 * passes another. On each use it activates the object and copies the Detonator's settings into
 * DetonatorValues. It then calls Reset and ReInit and writes the copy back, so the configured
 * values outlast the reinitialisation. Both steps end by calling the wrapped pooler methods.
 */
using UnityEngine;

public class DetonatorPoolerMethods : PoolerMethodsDecorator {
	/// <summary>
	/// A plain copy of thirteen Detonator settings; the two methods copy them field by field in
	/// opposite directions.
	/// </summary>
	public struct DetonatorValues {
		
		#region Fields
		
		public float		size;
	    public float		duration;
	    public float		detail;
	    public float		upwardsBias;
	    public float		destroyTime;
	
	    public bool			autoCreateFireball;
	    public bool			autoCreateSparks;
	    public bool			autoCreateShockwave;
	    public bool			autoCreateSmoke;
	    public bool			autoCreateGlow;
	    public bool			autoCreateLight;
	    public bool 		autoCreateForce;
	    public bool			autoCreateHeatwave; 
		
		#endregion
		#region Class methods
		
		public void getValuesFromComponent( Detonator pD ) {
			this.size 				= pD.ssize;
			this.duration 			= pD.duration;
			this.detail 			= pD.detail;
			this.upwardsBias 		= pD.upwardsBias;
			this.destroyTime 		= pD.destroyTime;
			this.autoCreateFireball = pD.autoCreateFireball;
			this.autoCreateSparks 	= pD.autoCreateSparks;
			this.autoCreateShockwave= pD.autoCreateShockwave;
			this.autoCreateSmoke 	= pD.autoCreateSmoke;
			this.autoCreateGlow 	= pD.autoCreateGlow;
			this.autoCreateLight 	= pD.autoCreateLight;
			this.autoCreateForce 	= pD.autoCreateForce;
			this.autoCreateHeatwave = pD.autoCreateHeatwave;
		}
		
		public void assignValuesToComponent( ref Detonator pD ) {
			pD.ssize				= 	this.size;
			pD.duration				= 	this.duration;
			pD.detail				= 	this.detail;
			pD.upwardsBias			= 	this.upwardsBias;
			pD.destroyTime			= 	this.destroyTime;
			pD.autoCreateFireball 	= 	this.autoCreateFireball;
			pD.autoCreateSparks 	= 	this.autoCreateSparks;
			pD.autoCreateShockwave	= 	this.autoCreateShockwave;
			pD.autoCreateSmoke 		= 	this.autoCreateSmoke;
			pD.autoCreateGlow 		= 	this.autoCreateGlow;
			pD.autoCreateLight 		= 	this.autoCreateLight;
			pD.autoCreateForce 		= 	this.autoCreateForce;
			pD.autoCreateHeatwave 	= 	this.autoCreateHeatwave;
		}
		
		#endregion
		
	}
	#region Constructors
	
	public DetonatorPoolerMethods( float pDestroyTime ) {
		this._destroyTime 			= pDestroyTime;
	}
	
	public DetonatorPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	public DetonatorPoolerMethods( float pDestroyTime, IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {
		this._destroyTime = pDestroyTime;
	}	
	
	#endregion
	#region Fields
	
	/// <summary>
	/// Used when no pDestroyTime is given: for example, the inner-only constructor keeps 4.0.
	/// </summary>
	private float _destroyTime = 4.0f;
	
	#endregion
	#region Base override
	
	public override void actionOnHideElement( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );

		Detonator _detonator = pGameObject.GetComponent<Detonator>();
		
		if( _detonator != null ) {
			_detonator.assignPrefabEnum( this._prefabEnum );
			// These fields are written on every hide, so any change made to them during the last
			// use is undone before the next one.
			_detonator.explodeOnStart 		= false;
			_detonator.destroyTime 			= this._destroyTime;
		}
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnHideElement( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		if( !pGameObject.activeSelf ) {
			pGameObject.SetActive( true );
		}
		
		Detonator _detonator = pGameObject.GetComponent<Detonator>();
		
		if( _detonator != null ) {
			// The values are read before Reset and ReInit and written back after them, so whatever
			// those calls change in these thirteen fields is undone.
			DetonatorValues 				_values = new DetonatorValues();
			_values.getValuesFromComponent( _detonator );
			
			_detonator.Reset();
			_detonator.ReInit();
			
			_values.assignValuesToComponent( ref _detonator );
		}
		
		
		base.actionOnUseElement( pGameObject );
	}
	
	#endregion
	#region Helper methods
	
	
	#endregion
}
