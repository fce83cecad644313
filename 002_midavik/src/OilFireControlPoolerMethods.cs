/*
 * A pooler decorator for an oil fire effect with two child particle emitters, found by the names
 * InnerCore and OuterCore. On first hide it caches the minimum and maximum emission of both. On
 * each use it writes the cached values back, so emission changed while an object was in use starts
 * again from the original rates. Both steps briefly activate the object and restore its activity
 * state before calling the wrapped methods.
 */
using UnityEngine;

public class OilFireControlPoolerMethods : PoolerMethodsDecorator {
	
	#region Private Stuctures
	
	/// <summary>
	/// Four emission values, one min/max pair for each child emitter.
	/// </summary>
	private struct ParticleEmitterParams {
		public float innerParticle_minEmission;
		public float innerParticle_maxEmission;
		
		public float outerParticle_minEmission;
		public float outerParticle_maxEmission;
	}
	
	#endregion
	#region Fields
	
	/// <summary>
	/// Filled from the first object that goes through actionOnFirstHiding, then reused for each
	/// later use of any object this instance serves.
	/// </summary>
	private ParticleEmitterParams _cachedParticleEmitterParams;
	
	#endregion
	#region Constructors
	
	public OilFireControlPoolerMethods() {}
	
	public OilFireControlPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	#endregion
	#region Base override
	
	public override void actionOnFirstHiding( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		// Both named children must exist and carry a ParticleEmitter, because the Find result is
		// used without a null check.
		ParticleEmitter _particleEmitter_inner = pGameObject.transform.Find("InnerCore").gameObject.GetComponent<ParticleEmitter>();
		ParticleEmitter _particleEmitter_outer = pGameObject.transform.Find ("OuterCore").gameObject.GetComponent<ParticleEmitter>();
		
		
		this._cachedParticleEmitterParams.innerParticle_minEmission	= _particleEmitter_inner.minEmission;
		this._cachedParticleEmitterParams.innerParticle_maxEmission 	= _particleEmitter_inner.maxEmission;
		
		this._cachedParticleEmitterParams.outerParticle_minEmission 	= _particleEmitter_outer.minEmission;
		this._cachedParticleEmitterParams.outerParticle_maxEmission 	= _particleEmitter_outer.maxEmission;
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnFirstHiding( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		ParticleEmitter _particleEmitter_inner = pGameObject.transform.Find("InnerCore").gameObject.GetComponent<ParticleEmitter>();
		ParticleEmitter _particleEmitter_outer = pGameObject.transform.Find ("OuterCore").gameObject.GetComponent<ParticleEmitter>(); 
	
		_particleEmitter_inner.minEmission 		= this._cachedParticleEmitterParams.innerParticle_minEmission;
		_particleEmitter_inner.maxEmission 		= this._cachedParticleEmitterParams.innerParticle_maxEmission;
		
		_particleEmitter_outer.minEmission 		= this._cachedParticleEmitterParams.outerParticle_minEmission;
		_particleEmitter_outer.maxEmission 		= this._cachedParticleEmitterParams.outerParticle_maxEmission;
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnUseElement( pGameObject );
	}
	
	#endregion
}
