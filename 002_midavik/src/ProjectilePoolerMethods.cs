/*
 * A pooler decorator for projectiles. On hide it zeroes a non-kinematic rigidbody's velocities and
 * makes sure a ProjectileBehaviour carries the prefab enum. On use it assigns the enum again to
 * any ProjectileBehaviour present.
 */
using UnityEngine;

public class ProjectilePoolerMethods : PoolerMethodsDecorator {
	
	#region Constructors
	
	public ProjectilePoolerMethods() {}
	
	public ProjectilePoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	#endregion
	#region Base override
	
	public override void actionOnHideElement( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		// stop any velocity
		if( pGameObject.transform.rigidbody != null && !pGameObject.transform.rigidbody.isKinematic ) {
			// Zeroing both velocities on hide stops a returned projectile from keeping its old
			// motion into its next use.
			pGameObject.transform.rigidbody.velocity			= Vector3.zero;
			pGameObject.transform.rigidbody.angularVelocity	= Vector3.zero;
		}
		
		ProjectileBehaviour _projectileBehaviour = pGameObject.GetComponent<ProjectileBehaviour>();
		if( _projectileBehaviour == null ) {
			// Added if missing, so each object hidden through this decorator carries one.
			_projectileBehaviour = pGameObject.AddComponent<ProjectileBehaviour>();
		}
		_projectileBehaviour.assignPrefabEnum( this._prefabEnum );
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnHideElement( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		ProjectileBehaviour _projectileBehaviour = pGameObject.GetComponent<ProjectileBehaviour>();
		if( _projectileBehaviour != null ) {
			_projectileBehaviour.assignPrefabEnum( this._prefabEnum );
		}
		
		base.actionOnUseElement( pGameObject );
	}
	
	#endregion
	#region Helper methods
	
	
	#endregion
}
