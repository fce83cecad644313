/*
 * Runs one oil fire. It plays a start sound and one of three random fire loops, and counts down 95
 * percent of GamePlay.Oil.OIL_BURNING_TIME while no menu is open. It then stops both particle
 * emitters and removes itself three seconds later. Setting startFadeOut to true triggers that
 * shutdown, whether Update sets it or an outside caller does.
 */
using System;
using UnityEngine;

public class OilFireControl : FMonoBehaviour
{

	/// <summary>
	/// Writing this field directly skips the emitter shutdown that the startFadeOut setter
	/// performs.
	/// </summary>
	[HideInInspector]
	public bool _startFadeOut = false;
	
	private ParticleEmitter _innerParticle;
	private ParticleEmitter _outerParticle;
	
	private float _countTimetoFadeOut;
	
	private GameObject _fireSoundsPrefab;
	private GameObject _fireSoundsInstant;
	private AudioClip[] _fireLoopSounds;
	private AudioSource _loopAS;
	private AudioSource _startAS;
	
	public bool startFadeOut
	{
		get{
			return _startFadeOut;
		}
		set{
			_startFadeOut = value;
			// The shutdown needs both emitters; until Awake has found them, the flag is only
			// stored.
			if (_startFadeOut && _innerParticle != null && _outerParticle != null)
			{
				_innerParticle.minEmission = 0f;
				_innerParticle.maxEmission = 0f;
				
				_outerParticle.minEmission = 0f;
				_outerParticle.maxEmission = 0f;
				
				removeSelfAfterDelay(3f);
			}
		}
	}

	void Awake()
	{
		this._fireSoundsPrefab = Resources.Load("Sounds/SoundsFire") as GameObject;
		
		this._fireLoopSounds = new AudioClip[3];
		this._fireLoopSounds[0] = Resources.Load("Sounds/Fire/fire-loop") as AudioClip;
		this._fireLoopSounds[1] = Resources.Load("Sounds/Fire/fire-loop2") as AudioClip;
		this._fireLoopSounds[2] = Resources.Load("Sounds/Fire/fire-loop3") as AudioClip;

		this._fireSoundsInstant =  GameObjectFactory.InstantiateWithDebug(this._fireSoundsPrefab, this.transform.position, this._fireSoundsPrefab.transform.rotation) as GameObject;
		this._fireSoundsInstant.name = "SoundsFire";
		// The sound object is parented to the fire so that it moves and is removed with it.
		this._fireSoundsInstant.transform.parent = this.transform;

		this._loopAS = this._fireSoundsInstant.transform.Find("SoundLoop").gameObject.audio;
		this._startAS = this._fireSoundsInstant.transform.Find("SoundStart").gameObject.audio;
		
		this._loopAS.loop = true;
		// Random.Range with int bounds excludes the upper bound, so the index is 0, 1 or 2.
		this._loopAS.clip = this._fireLoopSounds[UnityEngine.Random.Range (0,this._fireLoopSounds.Length)];
		
		// Volumes are looked up by clip name, so the prefab's SoundStart source must already carry
		// a clip.
		SoundsXMLConfigController.AdjustVolumeOfSound(this._startAS, this._startAS.clip.name);
		SoundsXMLConfigController.AdjustVolumeOfSound(this._loopAS, this._loopAS.clip.name);
		
		_innerParticle = transform.Find("InnerCore").gameObject.GetComponent<ParticleEmitter>();
		_outerParticle = transform.Find("OuterCore").gameObject.GetComponent<ParticleEmitter>();
		
		resetState();
	}
	
	void Start()
	{
		OnStart();
	}
	
	void OnStart()
	{
		// Only non-pooled instances start their sounds here.
		if (!isPooled ())
		{
			initStart();			
		}
	}

	public override void initStart()
	{
		this._startAS.Play();
		this._loopAS.Play();
	}
	
	public override void resetState()
	{
		base.resetState();
		startFadeOut = false;
		// Resetting also restarts the countdown.
		_countTimetoFadeOut = GamePlay.Oil.OIL_BURNING_TIME * 0.95f;
	}
	
	void Update()
	{
		// The countdown freezes while any menu is open.
		if (!(GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu")))
		{
			_countTimetoFadeOut -= Time.deltaTime;
		}
		
		if (_countTimetoFadeOut <= 0 && !startFadeOut)
		{
			startFadeOut = true;
		}
	}
	
	void cleanAndDestroy()
	{
		StopAllCoroutines();
		removeSelf();
	}
}
