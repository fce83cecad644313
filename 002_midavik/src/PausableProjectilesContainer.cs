using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remembers flying projectiles by instance id so their scripts, particles and rigidbody velocities
/// can be frozen and later restored.
/// </summary>
public class PausableProjectilesContainer : IPausableObjectsContainer{
	
	#region Constants
	
	// initial room for 64 objects - as a buffer when some weapon changes and old projectiles are still pausing
	private const int _MAX_QUEUE_SIZE = 64;
	
	#endregion
	#region Private structures
	
	private class ProjectileParams {
		
		#region Fields
		
		public Pointer<GameObject> 	gameObjectRef;
		public Vector3 				velocity;
		public Vector3 				angularVelocity;
		public bool 				isPaused;
		
		#endregion
		
		#region Constructors
		
		public ProjectileParams( Pointer<GameObject> pGORef, Vector3 pVelocity, Vector3 pAngularVelocity, bool pIsPaused ) {
			this.gameObjectRef		= pGORef;
			this.velocity			= pVelocity;
			this.angularVelocity	= pAngularVelocity;
			this.isPaused			= pIsPaused;
		}
		
		#endregion
	}
	
	#endregion 
	
	#region Constructors
	
	public PausableProjectilesContainer() {}
	
	#endregion
	
	#region Static methods
	
	/// <summary>
	/// Static: shared by every container instance, and emptied by clean.
	/// </summary>
	private static Dictionary<int, ProjectileParams> _projectilesDict = new Dictionary<int, ProjectileParams>(_MAX_QUEUE_SIZE);
	
	
	public static void pauseProjectiles() {
		
		GameObject 				_currentGameObject;
		ProjectileParams		_loopParameters;
		
		// contains all that should be deleted rigth way
		List<int>				_objectsToBeDeleted = new List<int>();
		
		// Removal is deferred to after the loop because a Dictionary cannot be changed while
		// enumerating its keys.
		foreach( int _index in PausableProjectilesContainer._projectilesDict.Keys ) {
			
			_loopParameters			= PausableProjectilesContainer._projectilesDict[_index];
			
			// Destroyed or inactive, which includes objects returned to the pool, entries are
			// dropped instead of paused.
			if( _loopParameters.gameObjectRef.Value == null || !PausableProjectilesContainer._projectilesDict[_index].gameObjectRef.Value.activeSelf ) {

				_objectsToBeDeleted.Add( _index );
				continue;
			}
			
			_currentGameObject		= PausableProjectilesContainer._projectilesDict[_index].gameObjectRef.Value;
			
			// we don't want to jump to any siblings MonoBehaviours, so it's better to take childs also in one call
			FMonoPausable[]			_mBehs = _currentGameObject.GetComponentsInChildren<FMonoPausable>();
			for (int i = 0; i < _mBehs.Length; i++) {			
				_mBehs[i].isPaused = true;
			}	
			ParticleSystem[] 		_particles = _currentGameObject.GetComponentsInChildren<ParticleSystem>();
			for( int i = 0 ; i < _particles.Length ; ++i ) {
				_particles[ i ].Pause(); // Pause the particle systems too
			}
			
			ProjectileBehaviour		_projectileBehaviour = _currentGameObject.GetComponent<ProjectileBehaviour>();
			if( _projectileBehaviour != null && _projectileBehaviour._selfBehaviour != null ) {
				_projectileBehaviour._selfBehaviour.onPause();
			}
			
			// Accesses rigidbody without a null check, so every tracked projectile must have one.
			if( !_currentGameObject.rigidbody.isKinematic ) {	
				// ProjectileParams is a class, so changes to this reference are stored in the
				// dictionary entry.
				_loopParameters 				= PausableProjectilesContainer._projectilesDict[_index];
				_loopParameters.velocity 		= _currentGameObject.rigidbody.velocity;
				_loopParameters.angularVelocity = _currentGameObject.rigidbody.angularVelocity;
				_loopParameters.isPaused 		= true;

				// stop the velocities now, otherwise it goes nuts when we switch weapons
				_currentGameObject.rigidbody.velocity 			= Vector3.zero;
				_currentGameObject.rigidbody.angularVelocity 	= Vector3.zero;
			}
		}
		
		// erase useless entries from dictionary
		foreach( int _indexToDelete in _objectsToBeDeleted ) {
			PausableProjectilesContainer._projectilesDict.Remove( _indexToDelete );
		}
	}
	
	/// <summary>
	/// Mirror of pauseProjectiles; entries that became inactive while paused are dropped without
	/// restoring them.
	/// </summary>
	public static void resumeProjectiles() {
		
		GameObject 					_currentGameObject;
		ProjectileParams			_loopParameters;
		
		// contains all that should be deleted rigth way
		List<int>					_objectsToBeDeleted = new List<int>();
		
		foreach( int _index in PausableProjectilesContainer._projectilesDict.Keys ) {
			
			_loopParameters			    = PausableProjectilesContainer._projectilesDict[_index];
			
			if( _loopParameters.gameObjectRef.Value == null || !_loopParameters.gameObjectRef.Value.activeSelf ) {

				_objectsToBeDeleted.Add( _index );
				continue;
			}
			
			_currentGameObject 			= _loopParameters.gameObjectRef.Value;
			
			// we don't want to jump to any siblings MonoBehaviours, so it's better to take childs also in one call
			FMonoPausable[]				_mBehs = _currentGameObject.GetComponentsInChildren<FMonoPausable>();
			for (int i = 0; i < _mBehs.Length; i++) {			
				_mBehs[i].isPaused = false;
			}
			
			ParticleSystem[] 			_particles = _currentGameObject.GetComponentsInChildren<ParticleSystem>();
			for( int i = 0 ; i < _particles.Length ; ++i ) {
				_particles[ i ].Play(); // Resume the particle systems too
			}
			
			ProjectileBehaviour			_projectileBehaviour = _currentGameObject.GetComponent<ProjectileBehaviour>();
			if( _projectileBehaviour != null && _projectileBehaviour._selfBehaviour != null ) {
				_projectileBehaviour._selfBehaviour.onResume();
			}
			
			if( !_currentGameObject.rigidbody.isKinematic ) {	
				_loopParameters 				= PausableProjectilesContainer._projectilesDict[_index];

				// you don't want to restore the speed if we are not frozen
				if( _loopParameters.isPaused ) {
					_currentGameObject.rigidbody.velocity 			= _loopParameters.velocity;
					_currentGameObject.rigidbody.angularVelocity 	= _loopParameters.angularVelocity;
					_loopParameters.isPaused 						= false;
				}
			}
		}
		
		// erase useless entries from dictionary
		foreach( int _indexToDelete in _objectsToBeDeleted ) {
			PausableProjectilesContainer._projectilesDict.Remove( _indexToDelete );
		}
	}
	
	/// <summary>
	/// Re-appending the same object replaces its entry, so a reused pooled projectile starts
	/// unpaused with its current velocity.
	/// </summary>
	public virtual void appendObject( GameObject pGO ) {
		int		_instanceId = pGO.GetInstanceID();
		if( PausableProjectilesContainer._projectilesDict.ContainsKey( _instanceId ) ) {
			PausableProjectilesContainer._projectilesDict.Remove( _instanceId );
		}
		
		// The pointer reads the captured pGO, which turns into Unity's null once the object is
		// destroyed.
		PausableProjectilesContainer._projectilesDict.Add( _instanceId, new ProjectileParams( new Pointer<GameObject>( () => pGO, x => pGO = x), pGO.rigidbody.velocity, pGO.rigidbody.angularVelocity, false ) );
	}
	
	public static void clean() {
		
		if( _projectilesDict != null ) {
			_projectilesDict.Clear();
		}
		
		_projectilesDict = new Dictionary<int, ProjectileParams>(_MAX_QUEUE_SIZE);
	}
	
	#endregion	
	#region Helper methods
	
	
	#endregion
}
