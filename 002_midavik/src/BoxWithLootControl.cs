using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A class to handle behavior of box with loot.
/// </summary>
public class BoxWithLootControl : GameElement
{
    /// <summary>
    /// The level grid control.
    /// </summary>
    private LevelGridControl _levelGridControl;
    /// <summary>
    /// The grid reservation manager.
    /// </summary>
    private GridReservationManager _gridReservationManager;
    /// <summary>
    /// Flag to indicate if object has been hit by reflected bullet.
    /// </summary>
    private bool _hitByReflectedFire;
    /// <summary>
    /// The loot control.
    /// </summary>
    private LootControl _lootControl;
    /// <summary>
    /// The sound control.
    /// </summary>
    private ISoundControl _soundControl;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        // Health counts damage taken up from 0. Once it reaches maxHealth the box breaks.
        maxHealth = GamePlay.GameElements.ONFIRE_OBJECTS_HEALTH;

        // class common attributes initialization
        this.initBase(pControlMaterials: false, pHealthBarShow: false);

        this.initBaseActions();
    }

    /// <summary>
    /// Start is called on the frame when a script is enabled just before any of the Update methods is called the first time.
    /// </summary>
    private void Start()
    {
        _mbInteractiveObject = gameObject.transform.root.gameObject.GetComponent<MBInteractiveObject>();
		_lootControl         = LootControl.getInstance();
        _myTransform         = transform;
        _gridReservationManager = GridReservationManager.getInstance();
        _levelGridControl       = LevelGridControl.getInstance();
        _gridControl = GridControl.getInstance();
        _playerBulletMaker = BulletMaker.getInstance();
        // The last argument is false, though the constructor does not use it.
        _soundControl = new BaseSoundControl(gameObject, SoundNames.INTERACTIVE_OBJECTS_BATTERY_SOUNDS_DICT, "Sounds/InteractiveObjects/", false);
        
        // Special case for batteries which represented as additional health collectable, its measurements
        // are differ in contrast with batteries boxes which have to increment player's energy
        if (myID == 297 || myID == 298)
        {
            _soundControl.playSound("GetEnergyNode", -1, true);
            GFTools.ResizeColliderOfGameObject(gameObject, pStretchHeightFactor:1.5f, pSaveYPosFactor: 0.5f);
        }
        else
        {
            GFTools.ResizeColliderOfGameObject(gameObject);
        }
    }

	#region base_interface_handling
	public void switchIAmHitByReflectedFire(MirrorControl.HitByMirrorFireMessageStruct hitByMirrorFireMessageStructValue){
		_hitByReflectedFire	= hitByMirrorFireMessageStructValue.isHit;
	}
	
	public void decreaseHealth(GameElement.DecreaseHealthObject decreaseHealthObject){
		// Zero damage is ignored, so it does not redraw the bar or trigger a kill.
		if(decreaseHealthObject.normalPower == 0){
			return;
		}
		// Caps damage so that health never goes past maxHealth. With health 90, max 100 and hit
		// 30, the hit becomes 10.
		if(_health + decreaseHealthObject.normalPower > maxHealth){
			decreaseHealthObject.normalPower = decreaseHealthObject.normalPower - (_health + decreaseHealthObject.normalPower - maxHealth);
		}
		
		_health += decreaseHealthObject.normalPower;
		
		int lHelath = (int)_health;
		// Negative input, such as a drain, can pull health below zero, so it is clamped at 0.
		if(lHelath <= 0){			
			_health	= 0;
		}
		
		if(_textControl != null){
			_textControl.changeHpProgress(lHelath, (int)maxHealth, decreaseHealthObject.skillType == DecreaseHealthType.DRAIN);
		}

		// Reaching maxHealth breaks the box.
		if (_health >= maxHealth && decreaseHealthObject.normalPower > 0){
            kill(decreaseHealthObject.delayIfKillAppears);
		}
	}
	#endregion

	#region extended_base_handling
	public void killImmedietly(float delay = 0){
        kill(delay);
	}
	#endregion
  
    /// <summary>
    /// Kill this instance.
    /// </summary>
    /// <param name="delay">Delay.</param>
	public void kill(float delay = 0){
        // With no delay, a box that is the player's current target also ends freeze mode and the
        // player's fire.
        if (delay == 0 && _playerBulletMaker.compareTarget(transform))
        {
            _gridControl.closeFreezingMode(true);
            _playerBulletMaker.switchFire(false, false, false, true, true);
        }
        
        if (_hitByReflectedFire)
        	JSCallControl.statistics.mirrorStatistics.objects ++;
        JSCallControl.statistics.environmentStatistics.energy_box++;        
        if (_textControl != null) {
			_textControl.changeHpProgress((int)(_health), (int)maxHealth, false);
		}

        // The real delay is chosen between half and all of the given delay, so boxes broken
        // together break at slightly different moments.
        StartCoroutine("destoryObject", (float)UnityEngine.Random.Range(delay / 2f, delay));		
	}

    /// <summary>
    /// Destories the object.
    /// </summary>
    /// <returns>The object.</returns>
    /// <param name="delay">Delay.</param>
    private IEnumerator destoryObject(float delay)
    {
        yield return new WaitForSeconds(delay);
        
        Vector3 lPos = _myTransform.position + ExplosiveControl.DESTROY_EXPLO_AND_SMOKE_Y_OFFSET;
        GameObject lExploSoundGO = GameObjectFactory.getGameObject(PrefabEnum.DYNAMIC_SOUND_DESTROY_EXPLOSIVE,
                                          true, lPos, _myTransform.rotation, ExplosiveControl.DESTROY_DYNAMIC_SOUND_DURATION);
        ExplosiveControl.overrideAudioParamsForExplosions(lExploSoundGO);

        GameObjectFactory.getGameObject(PrefabEnum.DESTROY_EXPLO_AND_SMOKE,
                                          true, lPos, Quaternion.identity, ExplosiveControl.DESTROY_EXPLO_AND_SMOKE_DURATION);		
		// Loot is spawned before the tiles are cleared and before the object is destroyed, while
		// its level and position are still valid.
		_lootControl.generateLootInMyPosition(_myTransform.position, _mbInteractiveObject.getLevel(), GamePlay.Score.ENERGY_ON_COLLECTABLE_GLOBAL, true);		
				
		int lLevel 		= _mbInteractiveObject.getLevel();		
		int[][] lTiles	= _levelGridControl.determinateGridAreaOfThisObject((int)MathTools.getRoundedInt(_myTransform.position.x),  (int)MathTools.getRoundedInt(_myTransform.position.z), this.myID);
		int ii;
		
		// Only tiles inside the level are filled with 0. Tiles off the grid are skipped.
		for (ii = 0; ii < lTiles.Length; ++ii){			
			if (_levelGridControl.isTileInsideLevel(lTiles[ii][0], lTiles[ii][1])){				
				_gridReservationManager.fillTileWithMe(0, lTiles[ii][0], lTiles[ii][1], lLevel, gameObject);    
			}
		}
				
        // Cleans the sound control so its audio dictionaries are released before the object is
        // destroyed.
        if (_soundControl != null)
        	_soundControl.Clean();
		_soundControl = null;
        Destroy(gameObject);        
    }

    /// <summary>
    /// Inits the base actions.
    /// </summary>
    private void initBaseActions()
    {
    }    
}
