/*
 * A pooler decorator for sound objects. On first hide it connects the object's DynamicSoundControl
 * to a BaseSoundControl built from the sound dictionary and path, and it takes the dictionary's
 * first key as the sound type. On each use it activates the object and makes sure a SelfDestroy
 * component is present. When default playback is on, it also plays the current sound type with
 * default parameters.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DynamicSoundPoolerMethods : PoolerMethodsDecorator {
	
	#region Fields
	
	private Dictionary<String, String[]> _soundsDict = null;
	private String _pathToSounds = "";
	private bool _playDefault = true;
	
	#endregion
	#region Constructors
	
	public DynamicSoundPoolerMethods( Dictionary<String, String[]> pSoundsDict, String pPathToSounds, bool pPlayDefault = true ) {
		this._soundsDict 	= pSoundsDict;
		this._pathToSounds 	= pPathToSounds;
		this._playDefault	= pPlayDefault;
	}
	
	public DynamicSoundPoolerMethods( IPoolerMethods pInnerPoolerMethods, Dictionary<String, String[]> pSoundsDict, String pPathToSounds, bool pPlayDefault = true ) : base( pInnerPoolerMethods ) {
		this._soundsDict 	= pSoundsDict;
		this._pathToSounds 	= pPathToSounds;
		this._playDefault	= pPlayDefault;
	}
	
	#endregion
	#region Base override
	
	public override void actionOnFirstHiding( GameObject pGameObject ) {
		
		GameObjectFactory.activateGameObjectForAWhile( pGameObject );
		
		// add DynamicSoundControl component
		DynamicSoundControl _control 			= pGameObject.GetComponent<DynamicSoundControl>();
		// The component is fetched, not added, so the prefab must already carry
		// DynamicSoundControl.
		_control.assignPrefabEnum( this._prefabEnum );
		_control.assignSoundControl( new BaseSoundControl( pGameObject, this._soundsDict, this._pathToSounds, true ) );
		// The loop breaks after one pass, so soundType becomes the first key in enumeration order;
		// an empty dictionary leaves soundType unchanged.
		foreach( String _tmpKey in this._soundsDict.Keys ) {
			_control.soundType  = _tmpKey;
			break;
		}
		
		// Restore the activation state (to whatever it was before).
        GameObjectFactory.getBackLastGameObjectActivityState();
		
		base.actionOnFirstHiding( pGameObject );
	}
	
	public override void actionOnUseElement( GameObject pGameObject ) {
		
		if( !pGameObject.activeSelf ) {
			pGameObject.SetActive( true );
		}
		// To ensure that the sound is destroyed after the sound is played, add SelfDestroy component
		SelfDestroy _selfDestroy = pGameObject.GetComponent<SelfDestroy>();
		// SelfDestroy is added and initialised only when missing; a reused object keeps the
		// component from its earlier use.
		if( _selfDestroy == null ) {
			_selfDestroy = pGameObject.AddComponent<SelfDestroy>();
			_selfDestroy.assignPrefabEnum( this._prefabEnum );
			_selfDestroy.initSelfDestroy();
		}
		
		if( this._playDefault ) {
			// And play 
			DynamicSoundObject _soundObject = new DynamicSoundObject( pGameObject );
			_soundObject.playSound( SoundParams.getDefaultWithSoundType( _soundObject.getCurrentSoundType() ) );
		}
		
		base.actionOnUseElement( pGameObject );
	}
	
	#endregion
	#region Helper methods
	
	
	#endregion
}
