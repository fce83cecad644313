/*
 * Turns a barrel into a spreading oil spill when it is hit. Any non-zero hit goes through kill,
 * which marks the barrel killed and starts destoryObject. On its first pass, destoryObject
 * switches to the destroyed model, plays the break sound once and starts iOilLeak. iOilLeak places
 * one oil tile under the barrel, then adds one square ring of tiles per frame out to
 * GamePlay.Oil.OIL_SPILL_RADIUS, and finally destroyObject plays the explosion effects and removes
 * the barrel. The _oilLeak and killed flags make later hits do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OilBarrelControl : GameElement
{
	private LevelGridControl _levelGridControl;
	
	private GameObject _myDestoryedModel;
	private GameObject _myMainModel;
	
	private bool _oilLeak;
	private float _countTimeToNextOilRange;
	private bool _isFirstDestroy = true;
	private float _nextTileRange = 0.7f;
	private const int SPLASH_RADIUS_SAMPLE_HORIZONT = 75;
	private const float SPLASH_RADIUS_SAMPLE_VERTICAL = 0.3f;
	[HideInInspector]
	public bool firstDetroy;
	
	private AudioSource _audio;
	
	private AudioClip _barrelSound;
	
	private Int2 _leakPosition;
	
	/// <summary>
	/// Loads the break sound into an AudioSource added at runtime and sets the barrel's health cap
	/// to 10.
	/// </summary>
	void Awake()
	{
		_audio = gameObject.AddComponent<AudioSource>();
		GFTools.prepareAudioSource(_audio);
		
		_barrelSound = Resources.Load("Sounds/Oil/oil-barrel") as AudioClip;
		
		maxHealth = 10f;
		
		initBase(false, false, false);
	}
	
	/// <summary>
	/// Transform.Find returns null when a child named OilBarrelDestroyed or barrel is missing, and
	/// reading .gameObject on that null then throws.
	/// </summary>
	void Start()
	{
		_mbInteractiveObject = gameObject.GetComponent<MBInteractiveObject>();
		_myTransform = transform;
		_levelGridControl = LevelGridControl.getInstance();
		_gridControl = GridControl.getInstance();
		_playerBulletMaker = BulletMaker.getInstance();
		
		_myDestoryedModel = _myTransform.Find("OilBarrelDestroyed").gameObject;
		_myMainModel = _myTransform.Find("barrel").gameObject;

		GFTools.ResizeColliderOfGameObject(gameObject, 1.0f, 1.0f);

	}
	
	public void decreaseHealth(DecreaseHealthObject decreaseHealthObject)
	{
		// Once a leak has begun or kill has run, further hits are ignored, so the spill starts
		// only once.
		if(_oilLeak || killed)
		{
			return;
		}
		if (decreaseHealthObject.normalPower == 0)
		{
			return;
		}
		// A hit that would push health above maxHealth is reduced, and the reduced value is
		// written back into the passed object: health 8, power 5 and cap 10 give power 2.
		if (_health + decreaseHealthObject.normalPower > maxHealth)
		{
			decreaseHealthObject.normalPower -= _health + decreaseHealthObject.normalPower - maxHealth;
		}
		_health += decreaseHealthObject.normalPower;
		int iHealth = (int)_health;
		if (iHealth <= 0)
		{
			_health = 0;
		}
		// Whatever health results, every non-zero hit ends with health 0 and a kill that uses the
		// hit's delay.
		_health =0;
		kill(decreaseHealthObject.delayIfKillAppears);
	}
	
	
	public void killImmedietly(float delay = 0)
	{
		kill(delay);
	}
	
	
	public void kill(float delay = 0)
	{
		killed = true;
		// The coroutine is started by its name string, which must match destoryObject. The
		// argument is a random value between half of the delay and the full delay.
		StartCoroutine("destoryObject", Random.Range(delay / 2, delay));
	}
	

	private void oilLeak()
	{
		// Stopping the coroutine first keeps a second call from running two spills side by side.
		StopCoroutine("iOilLeak");
		StartCoroutine("iOilLeak");
	}

	IEnumerator iOilLeak()
	{
		GamePlay.ExplosiveSettings.ExplosiveInternalSettings lSettings = new GamePlay.ExplosiveSettings.ExplosiveInternalSettings();
		lSettings.slow = GamePlay.Oil.SLOW;
		lSettings.attack_slow = GamePlay.Oil.ATTACK_SLOW;
		lSettings.lifetime = GamePlay.Oil.OIL_LIFETIME;

		yield return null;
		// Grid cells are whole world units, so x and z are rounded to the nearest cell. With
		// radius 2 the spill ends up covering a 5 by 5 square.
		Int2 lMyPos = new Int2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
		int lOilSpillRadius = Mathf.RoundToInt(GamePlay.Oil.OIL_SPILL_RADIUS);
		int lLevel = _mbInteractiveObject.getLevel();
		OilControl lOilControl = GameObjectFactory.getGameObject(PrefabEnum.OIL, true,  new Vector3(lMyPos.x, transform.position.y, lMyPos.y)).GetComponent<OilControl>();
		lOilControl.init(lMyPos, lLevel, lSettings);
		lOilControl.setCenter(lMyPos, lOilSpillRadius);

		// After the center tile, the loop yields once per ring, so the spill widens by one tile
		// per frame.
		yield return null;
		for (int i = 1; i < lOilSpillRadius + 1; ++i)
		{
			createOilLeakLayer(lMyPos, i, lLevel, lSettings, lOilSpillRadius + 1);
			yield return null;
		}
		
		
		destroyObject();
		
	}
	
	/// <summary>
	/// Places only the tiles whose x or y offset is exactly plus or minus pMaxOffset, which is the
	/// outline of a square around pPivot: offset 1 gives 8 tiles and offset 2 gives 16. Each tile
	/// gets pMax - 1 as its shader radius, which equals the radius given to the center tile.
	/// </summary>
	private void createOilLeakLayer(Int2 pPivot, int pMaxOffset, int pLevel, GamePlay.ExplosiveSettings.ExplosiveInternalSettings pSettings, float pMax)
	{
		Int2 lPosition = pPivot;
		OilControl lOilControl = null;
		for (int x = -pMaxOffset; x < pMaxOffset + 1; ++x)
		{
			lPosition.x = pPivot.x + x;
			for (int y = -pMaxOffset; y < pMaxOffset + 1; ++y)
			{
				lPosition.y = pPivot.y + y;
				if (x % pMaxOffset == 0 && x != 0 || y % pMaxOffset == 0 && y != 0)
				{
					lOilControl = GameObjectFactory.getGameObject(PrefabEnum.OIL, true, new Vector3(lPosition.x, transform.position.y, lPosition.y)).GetComponent<OilControl>();
					lOilControl.init(lPosition, pLevel, pSettings);
					lOilControl.setCenter(pPivot, pMax - 1);
				}
			}
		}
	}
	
	IEnumerator destoryObject(float delay)
	{
		// firstDetroy keeps the model swap, sound and leak from starting twice;
		// turnOnDestoryedModel also sets it.
		if (!firstDetroy) {
			_oilLeak = true;
			turnOnDestoryedModel();
			firstDetroy=true;
			oilLeak ();
			_leakPosition = new Int2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
		}
		_mbInteractiveObject.interactiveObject.unRegister();
		yield return null;
	}
	
	public void destroyObject()
	{
		
		Vector3 ExploPos = _myTransform.position + ExplosiveControl.DESTROY_EXPLO_AND_SMOKE_Y_OFFSET;

		GameObject lExploSoundObject = GameObjectFactory.getGameObject (PrefabEnum.DYNAMIC_SOUND_DESTROY_EXPLOSIVE, true, ExploPos, _myTransform.rotation, ExplosiveControl.DESTROY_DYNAMIC_SOUND_DURATION);
		ExplosiveControl.overrideAudioParamsForExplosions(lExploSoundObject);
		
		GameObjectFactory.getGameObject (PrefabEnum.DESTROY_EXPLO_AND_SMOKE, true, ExploPos, Quaternion.identity, ExplosiveControl.DESTROY_EXPLO_AND_SMOKE_DURATION);
		
		_mbInteractiveObject.interactiveObject.unRegister();
		Destroy(gameObject);
	}
	
	public void turnOnDestoryedModel()
	{
		// If the destroyed model's renderer is already on, the rest of this method is skipped.
		if(_myDestoryedModel.renderer.enabled)
		{
			return;
		}
		// This needs to be done - for some reason the mesh was appearing even if it was set to not visible
		// It is a bug in Unity, as discussed here: http://answers.unity3d.com/questions/502695/issue-with-enabled.html
		_myDestoryedModel.renderer.enabled = true;
		_myDestoryedModel.renderer.enabled = false;
		// The break sound plays only on the first call.
		if (_isFirstDestroy) {
			_audio.PlayOneShot(_barrelSound);
			_isFirstDestroy = false;
		}
		firstDetroy=true;
		_health = 0;
	}
}
