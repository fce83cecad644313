/*
 * When the pool is empty, lets the wrapped pooler methods create an object and prepares its audio
 * source.
 */
using UnityEngine;

public class ExploSoundPoolerMethods : PoolerMethodsDecorator {
	
	#region Constructors
	
	public ExploSoundPoolerMethods() {}
	
	public ExploSoundPoolerMethods( IPoolerMethods pInnerPoolerMethods ) : base( pInnerPoolerMethods ) {}
	
	#endregion
	#region Base override
	
	public override GameObject actionWhenPoolIsEmpty() {
		GameObject _go = base.actionWhenPoolIsEmpty();
		
		// The base returns null without wrapped methods.
		if( _go ) {
			GFTools.prepareAudioSource( _go.audio );
		}
		
		return _go;
	}
	
	#endregion
	#region Helper methods
	
	
	#endregion
}
