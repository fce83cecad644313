/*
 * Plays a robot destruction effect: an explosion blast animation at the target, then a dissolve of
 * the target's materials through the Custom/Implosion shader while any shadow fades out. Instances
 * are recycled through one static FPool. createEffectAtPosition takes an instance, sets its
 * duration and runs initEffect, which swaps the shaders and starts an update timer. updateEffect
 * advances the dissolve each frame; once it is complete, onDestroy stops the timer, returns the
 * instance to the pool and hides its blast. createOnlySmash plays only the blast and returns the
 * instance after a fixed 0.5-second timer.
 */
using System;
using UnityEngine;
using Garravel;

/// <summary>
/// Destroy robot manga explosion.
/// </summary>
public class DestroyRobotMangaExplosion : MonoBehaviour 
{	
	private float						_progress;
	private float						_progressTime;
	/// <summary>
	/// Dissolve length in seconds, overwritten by createEffectAtPosition before each run.
	/// </summary>
	private float						_duration			= 0.75f;
	private FTimer						_timer;
	private Transform					_target;
	private Material[]					_targetMaterial;
	
	private GameObject					_explosionBlast;
	public const string HAIR_TEX_PATH						= "newEffects/DestoryingRobots/hair_texture1654";
	
	private static FPool<DestroyRobotMangaExplosion>	_effectPooler;
	
	private Renderer					shadowRenderer;
	private Color    					orgShadowColor;

	private void Awake()
	{
		// Each instance owns one blast object, created once and parked far above the scene. The
		// guard lets Awake be called again on pooled instances without creating a second blast.
		if(!_explosionBlast)
			_explosionBlast				= GameObjectFactory.getGameObject(PrefabEnum.EXPLOSION_BLAST, false, Vector3.up*10000, Quaternion.identity);
	}
	
	public static void reset()
	{
		// Replaces the shared pool, so instances held by the old pool are no longer handed out.
		_effectPooler 					= new FPool<DestroyRobotMangaExplosion>(whenPoolerIsEmpty, whenPoolerIsTryingToHideElement, 10);
	}
	
	public static void createEffectAtPosition(Transform pTarget, float pDuration)
	{
		if(_effectPooler == null)
		{
			_effectPooler = new FPool<DestroyRobotMangaExplosion>(whenPoolerIsEmpty, whenPoolerIsTryingToHideElement, 10);
		}
		
		DestroyRobotMangaExplosion effect 	= _effectPooler.getElement();
		// Makes sure a reused instance has its blast object before playing it.
		effect.Awake();
		effect._duration = pDuration;
		effect.initEffect(pTarget);
	}
	
	public static void createOnlySmash(Vector3 pPos)
	{
		if(_effectPooler == null)
		{
			_effectPooler = new FPool<DestroyRobotMangaExplosion>(whenPoolerIsEmpty, whenPoolerIsTryingToHideElement, 10);
		}
		
		DestroyRobotMangaExplosion effect 	= _effectPooler.getElement();
		effect.playSmash(pPos);
		
		// The timer event carries this instance, and its listener returns the instance to the pool
		// through onDestroy 0.5 seconds after the blast starts.
		CustomEvent customEvent				= new CustomEvent("e_timer_complete");
		customEvent.addData					(effect);
		
		FTimer tempTimer					= FTimer.createTimer(0.5f, null, false, -1, customEvent);
		tempTimer.addEventListener			("e_timer_complete", effect.onCompleteOnlySmashEffect);
	}
	
	private void onCompleteOnlySmashEffect(CustomEvent e)
	{
		onDestroy();
	}
	
	private static DestroyRobotMangaExplosion whenPoolerIsEmpty()
	{
		DestroyRobotMangaExplosion explosion	= new GameObject("_robotMangaExplosion").AddComponent<DestroyRobotMangaExplosion>();
		
		return explosion;	
	}
	
	private static void whenPoolerIsTryingToHideElement(DestroyRobotMangaExplosion pObj)
	{
		pObj.gameObject.SetActive(false);
	}
	
	private void initEffect(Transform pTarget)
	{
		_progress 		= 0;
		_progressTime	= 0;
		
		Vector3 pPos	= pTarget.position + Vector3.up*0.1f;
		playSmash(pPos);
		
		_target 		= pTarget;
		
		// With no target the material list is empty, so the shader swap and the per-frame slice
		// loop do nothing.
		if(_target == null)
			_targetMaterial = new Material[0];
		else
		{
			GameElement gameElement  = _target.GetComponent<GameElement>();
			if(gameElement != null) 
			{
				_targetMaterial = gameElement.getMaterials();
			}
			else 
			{
				// Without a GameElement, materials are gathered from the target's hierarchy
				// through GetAllMaterials, using this list of shader names.
				_targetMaterial = GetAllMaterials.getAllMaterials(_target, new string[]{ 
																							 "Transparent/Diffuse"
																							,"Particles/Additive"
																							,"Garravel/Multiply"
																							,"FXMaker/Mask Additive Tint"
																							,"Particles/Alpha Blended"
																						});
			}
		}
			
		for(int i = 0; i < _targetMaterial.Length; i++)
		{  // do NOT change the order of statements 
			_targetMaterial[i].shader					= Shader.Find("Custom/Implosion");
			_targetMaterial[i].SetTexture				("_SliceGuide", (Texture2D)PrefabRetriever.GetPrefab(HAIR_TEX_PATH));
		}

		Transform shadow = _target.root.FindInHierarchyByName("Shadow");
		// The shadow is faded only if its material exposes _ShadowColor. The original color is
		// kept so that alpha can be scaled from it each frame.
		if(shadow && shadow.renderer && shadow.renderer.sharedMaterial && shadow.renderer.sharedMaterial.HasProperty("_ShadowColor")){
			shadowRenderer = shadow.renderer;
			orgShadowColor = shadowRenderer.material.GetColor("_ShadowColor");
		}
		
		runEffect();
	}
	
	private void playSmash(Vector3 pPos)
	{
		Quaternion rotation							= Quaternion.Euler(new Vector3(UnityEngine.Random.Range(-20.0f, 20.0f),0,UnityEngine.Random.Range(-20.0f, 20.0f)));
		_explosionBlast.SetActive					(true);
		_explosionBlast.transform.position 			= pPos;
		_explosionBlast.transform.rotation 			= rotation;
		_explosionBlast.animation.Stop 				();
		_explosionBlast.animation.Play 				();
	}
	
	private void runEffect()
	{
		_timer			= FTimer.createUpdateTimer(updateEffect);
	}
	
	private void updateEffect()
	{
		// Progress is elapsed time over duration, clamped to 1. With duration 0.75, after 0.375
		// seconds the slice amount is 0.5 and the shadow alpha is half its original. The frame
		// that passes 1 still writes the final values before onDestroy runs.
		_progressTime		+= Time.deltaTime;
		_progress 			= _progressTime/_duration;
		bool shouldStop	= false;
		if(_progress > 1)
		{
			shouldStop = true;
			_progress = 1;
		}		
		
		for(int i = 0; i < _targetMaterial.Length; i++)
		{
			_targetMaterial[i].SetFloat			("_SliceAmount", _progress);
		}

		if(shadowRenderer){
			Color transparentColor = orgShadowColor;
			transparentColor.a *= 1.0f - _progress;
			shadowRenderer.material.SetColor("_ShadowColor", transparentColor);
		}
		
		if(shouldStop)
		{
			onDestroy 		();
		}
	}
	
	private void onDestroy()
	{
		// Clearing shadowRenderer stops a reused instance from fading the previous target's
		// shadow.
		shadowRenderer = null;
		FTimer.destroyTimer	(ref _timer);
		_effectPooler.addElement(this);
		_explosionBlast.SetActive(false);
	}
	
	private Vector3 colorToVector3(Color pColor)
	{
		return new Vector3(pColor.r,pColor.g,pColor.b);
	}
}
