/*
 * A pooler decorator for oil objects. On first hide it makes sure an OilControl component exists
 * with the prefab enum, and it records the object's local scale and material color. On each hide
 * it stops that component's coroutines. On each use it restores the recorded scale and color
 * before the wrapped methods run.
 */
using UnityEngine;

	public class OilControlPoolerMethods : PoolerMethodsDecorator {

		private struct OilControlParams {
			#region Fields
			public Vector3 	scale;
			public Color	color;
			#endregion
		}
		
		#region Fields
		
		/// <summary>
		/// These are captured once, from the first object hidden through this instance, and applied
		/// to every object it later reuses.
		/// </summary>
		private OilControlParams _oilParams;
		
		#endregion
		#region Constructors
		
		public OilControlPoolerMethods() {}
		
		public OilControlPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
		
		#endregion
		#region Base override
		
		public override void actionOnFirstHiding( GameObject pGameObject ) {
			
			GameObjectFactory.activateGameObjectForAWhile( pGameObject );
			
			OilControl _oilControl = pGameObject.GetComponent<OilControl>();
			if( _oilControl == null ) {
				_oilControl = pGameObject.AddComponent<OilControl>();
			}
			
			_oilControl.assignPrefabEnum( this._prefabEnum );
			
			this._oilParams.scale 	= pGameObject.transform.localScale;
			this._oilParams.color 	= pGameObject.renderer.material.color;
			
			// Restore the activation state (to whatever it was before).
	        GameObjectFactory.getBackLastGameObjectActivityState();
			
			base.actionOnFirstHiding( pGameObject );
		}
		
		public override void actionOnHideElement( GameObject pGameObject ) {
			
			GameObjectFactory.activateGameObjectForAWhile( pGameObject );
			
			OilControl _oilControl = pGameObject.GetComponent<OilControl>();
			if( _oilControl != null ) {
				// Stopping coroutines on hide ends any work still running from the last use.
				_oilControl.StopAllCoroutines();
			}
	
			GameObjectFactory.getBackLastGameObjectActivityState();
			
			base.actionOnHideElement( pGameObject );
		}
		
		public override void actionOnUseElement( GameObject pGameObject ) {
			
			// Overwrites any scale or color change made during the previous use.
			pGameObject.transform.localScale = this._oilParams.scale;
			pGameObject.renderer.material.color = this._oilParams.color;	
			
			base.actionOnUseElement( pGameObject );
		}
		
		#endregion

	}
