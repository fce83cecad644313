using UnityEngine;

/// <summary>
/// Pooler methods of the robots' stun effect: while used it hangs under the stunned robot, so on
/// hiding it is taken off the robot (and leaves with it no more) and switched off.
/// </summary>
public class StunPoolerMethods : PoolerMethodsDecorator {
	
	#region Constructors
	
	public StunPoolerMethods() {}
	
	public StunPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	#endregion
	#region Base override
	
	public override void actionOnHideElement( GameObject pGameObject ) {
		
		pGameObject.transform.parent = null;
		if( pGameObject.activeSelf ) {
			pGameObject.SetActive( false );
		}
		
		base.actionOnHideElement( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		if( !pGameObject.activeSelf ) {
			pGameObject.SetActive( true );
		}
		
		base.actionOnUseElement( pGameObject );
	}
	
	#endregion
}
