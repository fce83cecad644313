/*
 * A pooler decorator for ParticlesDeactivator components. On first hide it adds one if absent and
 * sets up its deactivation times. On each use it activates the object, stops the component's
 * coroutines and starts deactivating again.
 */
using UnityEngine;

public class ParticlesDeactivatorPoolerMethods : PoolerMethodsDecorator {
	
	#region Constructors
	
	public ParticlesDeactivatorPoolerMethods() {}
	
	public ParticlesDeactivatorPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	#endregion
	#region Base override
	
	public override void actionOnFirstHiding( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		ParticlesDeactivator _particlesDeactivator = pGameObject.GetComponent<ParticlesDeactivator>();
		if( _particlesDeactivator == null ) {
			_particlesDeactivator = pGameObject.AddComponent<ParticlesDeactivator>();
			// Times are set up only when the component is added here; one already on the prefab
			// keeps its own.
			_particlesDeactivator.initDeactivationTimes();
		}
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnFirstHiding( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		if( !pGameObject.activeSelf ) {
			pGameObject.SetActive( true );
		}
		
		ParticlesDeactivator _particlesDeactivator = pGameObject.GetComponent<ParticlesDeactivator>();
		if( _particlesDeactivator == null ) {
			_particlesDeactivator = pGameObject.AddComponent<ParticlesDeactivator>();
		}
		// Stopping coroutines first keeps a deactivation run from an earlier use from overlapping
		// the new one.
		_particlesDeactivator.StopAllCoroutines();
		_particlesDeactivator.startDeactivating();
		
		base.actionOnUseElement( pGameObject );
	}
	
	#endregion
	#region Helper methods
	
	
	#endregion
}
