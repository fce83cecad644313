/*
 * Attaches a collect-drop particle effect to the player, 0.4 below the player's origin. It fires
 * one burst each from the beam, ground and shockwave systems, then removes itself after two
 * seconds.
 */
using UnityEngine;

public class PlayerEffectOnCollectDrop: FMonoBehaviour 
{
	private ParticleSystem	_shockwave;
	private ParticleSystem 	_onGroundFx;
	private ParticleSystem	_beam;
	private float			_runTime;
	private float			_maxTime		= 2;
	
	private void Awake()
	{
		_shockwave		= transform.Find("3").particleSystem;
		_onGroundFx	 	= transform.Find("4").particleSystem;
		_beam		 	= transform.Find("1").particleSystem;	
	}
	
	public static void showEffect(Transform pPlayer, PrefabEnum pEffect)
	{
		GameObject go	= GameObjectFactory.getGameObject(pEffect, true);
		
		go.GetComponent<PlayerEffectOnCollectDrop>().run(pPlayer);
	}
	
	public void run(Transform pPlayer)
	{
		_runTime		= _maxTime;
		transform.parent = pPlayer;
		transform.localPosition = Vector3.up * -0.4f;
		
		_onGroundFx.enableEmission = true;
		_shockwave.enableEmission  = true;
		
		_beam.Emit		(6);
		_onGroundFx.Emit(5);
		_shockwave.Emit	(3);
	}
	
	private void destroyEffect()
	{
		Destroy			(gameObject);
	}
	
	private void Update()
	{
		_runTime	-= Time.deltaTime;
		// With _maxTime at 2, ground and shockwave emission stop after 1.4 seconds. This lets
		// their particles fade before removal at zero.
		if(_runTime < 0.6f)
		{
			_onGroundFx.enableEmission    = false;
			_shockwave.enableEmission     = false;
		}
		if(_runTime < 0)
			removeSelf();
	}
}
