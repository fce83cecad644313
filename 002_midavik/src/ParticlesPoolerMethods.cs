/*
 * A pooler decorator that resets particles through a ParticlesRestarter when an object is hidden,
 * adding the component if needed, and emits them again when the object is used.
 */
using UnityEngine;

public class ParticlesPoolerMethods : PoolerMethodsDecorator {
	
	#region Constructors
	
	public ParticlesPoolerMethods() {}
	
	public ParticlesPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	#endregion
	#region Base override
	
	public override void actionOnHideElement( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		ParticlesRestarter _particlesRestarter = pGameObject.GetComponent<ParticlesRestarter>();
		if( _particlesRestarter == null ) {
			// Adding the component on hide means it is present when actionOnUseElement looks for
			// it.
			_particlesRestarter = pGameObject.AddComponent<ParticlesRestarter>();
		}
		_particlesRestarter.resetParticles();
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnHideElement( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		if( !pGameObject.activeSelf ) {
			pGameObject.SetActive( true );
		}
		
		ParticlesRestarter _particlesRestarter = pGameObject.GetComponent<ParticlesRestarter>();
		if( _particlesRestarter != null ) {
			_particlesRestarter.emitParticles();
		} else {
			// An object hidden through this decorator has already had the component added, so this
			// branch is reached only when that did not happen.
			Debug.LogError("Unexpected missing of ParticlesRestarter component on gameObject!");	
		}
		
		base.actionOnUseElement( pGameObject );
	}
	
	#endregion
}
