/*
 * Base for projectile impact reactions: the constructor caches the hit target and its interactive
 * object, and subclasses override onImpact.
 */
using UnityEngine;

public class BaseImpactProjectileBehaviour : CAudible {
	
	#region Constructors

	protected GameObject 	_parent;
	protected IInteractiveObject _interactiveObject;
	
	public BaseImpactProjectileBehaviour( GameObject pTarget ) {
		this._parent 		= pTarget;
		// pTarget must carry an MBInteractiveObject component.
		this._interactiveObject = pTarget.GetComponent<MBInteractiveObject>().interactiveObject;
	}
	
	#endregion
	#region Base override
	
	
	#endregion
	#region Class methods
	
	public virtual void onImpact( BaseSelfProjectileBehaviour pSelfProjectileBehaviour ) {
		// will be overriden
	}	
	#endregion
	#region Helper methods
	
	
	#endregion
}
