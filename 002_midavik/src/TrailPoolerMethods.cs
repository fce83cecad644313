/*
 * A pooler decorator for objects with trail renderers. On use it activates the object and sets
 * each child trail's time to the configured trail time. On hide it sets each trail's time to the
 * negative reset time. It then has a SelfDeactivator switch the object off a little later.
 */
using UnityEngine;

public class TrailPoolerMethods : PoolerMethodsDecorator {
	
	#region Fields
	
	/// <summary>
	/// Both come from the constructor; _resetTime sets the negative trail time and the deactivation
	/// delay.
	/// </summary>
	private float _trailTime;
	private float _resetTime;
	
	#endregion
	#region Constructors
	
	public TrailPoolerMethods( float pTrailTime, float pResetTime ) {
		this._trailTime = pTrailTime;
		this._resetTime = pResetTime;
	}
	
	public TrailPoolerMethods( IPoolerMethods pInnerPoolerMethods, float pTrailTime, float pResetTime ) : base( pInnerPoolerMethods ) {
		this._trailTime = pTrailTime;
		this._resetTime = pResetTime;
	}
	
	#endregion
	#region Base override
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		if( !pGameObject.activeSelf ) {
			pGameObject.SetActive( true );
		}	
			
		TrailRenderer[] _trails = pGameObject.GetComponentsInChildren<TrailRenderer>();
		foreach( TrailRenderer _tmpTrail in _trails ) {
			_tmpTrail.time = this._trailTime;
			_tmpTrail.enabled = true;
		}
			
		base.actionOnUseElement( pGameObject );
	}
	
	public override void actionOnHideElement( GameObject pGameObject ) {
		
		if( !pGameObject.activeSelf ) {
			pGameObject.SetActive( true );
		}
		
		TrailRenderer[] _trails = pGameObject.GetComponentsInChildren<TrailRenderer>();
		foreach( TrailRenderer _tmpTrail in _trails ) {
			_tmpTrail.time = -this._resetTime;
			_tmpTrail.enabled = true;
		}
		
		SelfDeactivator _selfDeactivator = pGameObject.GetComponent<SelfDeactivator>();
		_selfDeactivator = _selfDeactivator != null ? _selfDeactivator : pGameObject.AddComponent<SelfDeactivator>();
		// Deactivation waits slightly longer than the reset time: a reset time of 0.5 gives a
		// delay of 0.6.
		_selfDeactivator.deactivationDelay = this._resetTime + 0.1f;
		_selfDeactivator.initSelfDeactivation();
		
		base.actionOnHideElement( pGameObject );
	}
	
	#endregion
	
}
