/*
 * A shootable collector that has only a shield and opens its linked doors once the shield is
 * emptied. setTheTargetDoor must resolve the door coordinates before the collector dies, since
 * openDoor and turnOnOffTrigger walk that array. decreaseHealth drains the shield and calls kill
 * at zero. kill fires CHARGED once, frees the player's weapon if it was aimed here and starts
 * openDoor. openDoor waits a random delay, shows a doors-activated message, opens the doors and
 * plays the opening sound.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnergyCollectorControl : GameElement 
{		
	private int[] _myPosition;
	private AudioSource _myChargingAudio;
	private AudioClip _openAudioClip;
	private LevelGridControl _levelGridControl;
	private ErrorInfo3DTextControl _errorInfo3DTextControl;
	
	private GameObject[] _myTargetDoors;
	/// <summary>
	/// Parallel to _myTargetDoors; an entry stays null when its coordinate did not resolve to a
	/// door.
	/// </summary>
	private DoorControl[] _myTargetDoorControls;
	
	public const string CHARGED = "eCharged";

	private GameObject _circleEffect;
	
	private void Awake()
	{	
		_openAudioClip= Resources.Load("Sounds/Doors/doors-open") as AudioClip;

		initBase(false, true, false);
		_errorInfo3DTextControl = ErrorInfo3DTextControl.getInstance ();
		_levelGridControl = LevelGridControl.getInstance();		
	}
	
	private void Start()
	{
		gameObject.layer = 26;
		
		_mbInteractiveObject = gameObject.transform.root.gameObject.GetComponent<MBInteractiveObject>();
		
		GameObject lCircleEffectPrefab = (GameObject) Resources.Load("LPR_Effects/5");
		_circleEffect = (GameObject)GameObjectFactory.InstantiateWithDebug(lCircleEffectPrefab, transform.position + Vector3.up * 0.02f, lCircleEffectPrefab.transform.rotation);
		
		_levelGridControl = LevelGridControl.getInstance();
		
		_myChargingAudio = gameObject.AddComponent<AudioSource>();
		_myChargingAudio.clip = Resources.Load("Sounds/Varius_04.10.2012/energyCollectorCharging") as AudioClip;
		_myChargingAudio.loop = false;
		_myChargingAudio.playOnAwake = false;
		GFTools.prepareAudioSource(_myChargingAudio);
		_myChargingAudio.pitch *= 0.9f;
		if (!GameGlobalVariables.Sounds.SOUNDS_ARE_ON)
		{
			_myChargingAudio.volume = 0;
		}
		
		_myPosition = new int[2];
		_myPosition[0] = MathTools.getRoundedInt(transform.position.x);
		_myPosition[1] = MathTools.getRoundedInt(transform.position.z);
		
		maxShieldValue = GamePlay.ENERGY_COLLECTOR_HP;
		
		shield = maxShieldValue;
		
		// Health stays 0, so only the shield absorbs damage.
		maxHealth = 0;
		
		_health = 0;
		
		_gridControl = GridControl.getInstance();
		
		_playerBulletMaker = BulletMaker.getInstance();
	}
	
	public void decreaseHealth(GameElement.DecreaseHealthObject decreaseHealthObject)
    {
    	// Hits with zero normal power are ignored, so they neither update the bar nor can trigger
    	// kill.
    	if (decreaseHealthObject.normalPower == 0)
    	{
    		return;
    	}

    	shield -= decreaseHealthObject.normalPower;

        if (_textControl != null)
            _textControl.changeHpProgress(0, 10, decreaseHealthObject.skillType == DecreaseHealthType.DRAIN);
        
		// Hits that land after the shield is gone still reach kill, which returns at once because
		// killed is already set.
		if (shield <= 0)
		{
			kill(decreaseHealthObject.delayIfKillAppears);
		}
    }
	
	/// <summary>
	/// Does the same weapon release and door opening as kill, but it neither checks nor sets killed
	/// and dispatches no CHARGED event.
	/// </summary>
	public void killImmedietly(float delay = 0)
    {
		if(_playerBulletMaker.compareTarget(transform))
		{
			_gridControl.closeFreezingMode(false);
			_playerBulletMaker.switchFire(false, false, false, true, true);
			_gridControl.waitForMouseUp = true;
		}
		
		_canShot = false;
		
		// Random.Range(delay/4, delay) staggers the door opening: a delay of 2 gives 0.5 to 2
		// seconds, and a delay of 0 gives 0.
		StartCoroutine("openDoor", UnityEngine.Random.Range(delay/4f, delay));
		
		
    }
	
	public void kill(float delay = 0)// 0 -- no delay of spawing click zone
    {
		if (killed)
		{
			return;
		}
		
		dispatchEvent(CHARGED);
		
		// Fire is switched off and freezing mode closed only when the player's weapon is locked on
		// this collector.
		if(_playerBulletMaker.compareTarget(transform))
		{
			_playerBulletMaker.switchFire(false, false, false, true, true);
			_gridControl.closeFreezingMode(false);
			_gridControl.waitForMouseUp = true;//first mouse up after death will be ignored
		}
		
		OnDestroyedByProjectile();
		
		killed = true;
		
		_canShot = false;
		
		StartCoroutine("openDoor", UnityEngine.Random.Range(delay/4f, delay));
    }
	
	private IEnumerator openDoor(float delay) 
	{
		if (_circleEffect != null)
		{
			UnityEngine.Object.Destroy(_circleEffect);
		}

		yield return new WaitForSeconds(delay);

		
		bool lShowMessage = false;
		// The message shows only if at least one door was resolved in setTheTargetDoor.
		for (int i = 0;  i< _myTargetDoorControls.Length; i++)
		{
			if (_myTargetDoorControls[i] != null)
			{
				lShowMessage = true;
				break;
			}
		}
		
		if (lShowMessage)
		{
			_errorInfo3DTextControl.enableErrorInfo(new Vector3(transform.position.x, GameElements.getAddYForThisObject(4), transform.position.z), ErrorCommunicats.DOORS_ACTIVATED, 1f);
		}
		
		_health = maxHealth;
		
		if (_textControl != null)
			_textControl.changeHpProgress((int)_health, (int)maxHealth, false);
		
        turnOnOffTrigger(true);
		
		if (_openAudioClip != null)
		{
			// Volume and distances for the one-shot come from the sound config entry keyed by the
			// clip's name.
			SoundsXMLConfigController.SoundStruct lSoundStruct = SoundsXMLConfigController.GetMySoundStruct(_openAudioClip.name);
			_myChargingAudio.audio.volume = lSoundStruct.volume;
			_myChargingAudio.minDistance = lSoundStruct.min;
			_myChargingAudio.maxDistance = lSoundStruct.max;
			_myChargingAudio.PlayOneShot(_openAudioClip);
		}		
	}
	
	public void switchIAmHitByReflectedFire(MirrorControl.HitByMirrorFireMessageStruct hitByMirrorFireMessageStructValue)
	{}
	
	public void setTheTargetDoor(int[][] myTargetDoorsValue)
	{
		// Each entry is [x, y] or [x, y, groundLevel]; the arrays are sized to the entry count, so
		// failed lookups leave null slots.
		_myTargetDoors = new GameObject[myTargetDoorsValue.Length];
		_myTargetDoorControls = new DoorControl[myTargetDoorsValue.Length];

		GroundLevel lGroundLevel = _levelGridControl.getGroundLevel(0);
		
		GameObject lTargetObject = null;
		
		for (int i = 0; i < myTargetDoorsValue.Length; i++)
		{
			// The ground level is not reset per entry: after [1,2,1], a following [3,4] is still
			// looked up on level 1.
			if (myTargetDoorsValue[i].Length > 2)
			{
				lGroundLevel = _levelGridControl.getGroundLevel(myTargetDoorsValue[i][2]);
			}
			
			lTargetObject = lGroundLevel.getGameObject(myTargetDoorsValue[i][0], myTargetDoorsValue[i][1]);
			if (lTargetObject == null || lTargetObject.GetComponent<DoorControl>() == null)
			{
				print("warning in EnergyCollectorControl -> setTheTargetDoor (Broken door-trigger connection)");
			}
			else
			{
				_myTargetDoors[i] = lTargetObject;

				_myTargetDoorControls[i] = lTargetObject.GetComponent<DoorControl>();
			}
		}
	}
	
	public void turnOnOffTrigger(bool isOn)
	{
		for (int i = 0; i < _myTargetDoorControls.Length; i++)
		{
			if (_myTargetDoorControls[i])
			{
				_myTargetDoorControls[i].openOrClose(isOn);
			} else
			{
				print("PLease connect trigger to any door! Now is null...");
			}
		}
	}	
}
