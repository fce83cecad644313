/*
 * Drives a fire laser beam from a hand hook to a target point. Shoot sets the beam's look by the
 * global fire type, spawns impact effects, draws the line with particle bursts, and schedules
 * their shutdown after the shot time. init looks up the child objects and the hook when they are
 * first needed, and a missing child turns the component off through isActivate. For 0.5 seconds
 * after each shot, an update timer keeps the beam's start point on its moving origin.
 * prepareEffect separately spawns a sphere fire effect, only for fire type 2.
 */
using UnityEngine;
using System.Collections;

public class FxFireLaser : MonoBehaviour 
{
	#region INTERNAL VARIABLES
	/// <summary>
	/// Beam length is divided by this to get texture tiling. An 8-unit beam gets a horizontal scale
	/// of 2, which keeps texture density constant along the beam.
	/// </summary>
	private const float _DEFAULT_TEXTURE_DIVISOR_ACCORDING_TO_DISTANCE	= 4f;
	private GameObject 		fireShootFX;


	private GameObject 		_Fx_FireLaser;
	private GameObject 		_Fx_FireBall;
	private GameObject 		Fx_FireBallSparks;
	private LineRenderer 	_fx_line;
	private ParticleSystem 	_fx_ball;
	private ParticleEmitter _fx_sparks;
	
	private GameObject		_Fx_FireBallGlow;
	private FTimer			_timer;
	private float			_initTimer;
	
	private AnimatedUVs		_animUV;
	private Transform 		_hook;
	#endregion
	
	public bool isActivate 			= true;
	
	public void Shoot(Vector3 targetPosition, float shootTime)
	{
		if (!isActivate)
			return;	
		
		adjustFireToCurrentType(targetPosition);
		GameObjectFactory.getGameObject (PrefabEnum.CRYSTAL_FIRE, true, targetPosition, Quaternion.identity, 0.8f);
		
		Fx_Enable(targetPosition);
		// Stopping the pending coroutine by name before restarting it means a new shot restarts
		// the shut-off countdown, so an earlier countdown cannot cut the new beam short.
		StopCoroutine("DisableEffect");	
			StartCoroutine("DisableEffect", shootTime);

		// Any previous timer is destroyed first so that only one runs. The new start time lets
		// updateInitPos pin the beam start for 0.5 seconds.
		if(_timer != null)
			FTimer.destroyTimer(ref _timer);

		_initTimer 	= Time.time;
		_timer 		= FTimer.createUpdateTimer(updateInitPos);
	}
	
	public void prepareEffect(Vector3 pTargetPoint)
	{
		if(!_hook)
		{
			initEffectsHooks();
			if(!_hook)
				return;
		}
		
		int typeOfWeapon = GameGlobalVariables.TypeOfWeapon.FIRE_TYPE;
		if(typeOfWeapon!=2)
			return;
		
		Quaternion rotation = new Quaternion(Random.Range(0f, 360f)
											, Random.Range(0f, 360f)
											, Random.Range(0f, 360f), 1);
		GameObject effect = GameObjectFactory.getGameObject (PrefabEnum.SPHERE_FIRE_EFFECT, true, _hook.transform.position, rotation);
		// The direction is flattened to the horizontal plane. The sphere therefore sits 0.6 ahead
		// toward the target, 0.7 up and 0.15 to the right of this object, whatever the target's
		// height.
		Vector3 dir = pTargetPoint-transform.position;
		dir.y = 0;
		dir.Normalize();
		
		effect.animation["run 1"].speed = 1.6f;
		Vector3 rightDir = Vector3.Cross(Vector3.up, dir).normalized;
		effect.transform.position = transform.position + dir*0.6f + Vector3.up*0.7f + rightDir*0.15f;
		
		StartCoroutine(destroySphereFireEffectAfterDelay (effect));
	}
	
	IEnumerator destroySphereFireEffectAfterDelay(GameObject pGO)
	{
		yield return new WaitForSeconds(1.50f);
		GameObjectFactory.putOffGameObject (PrefabEnum.SPHERE_FIRE_EFFECT, pGO);
	}

    public void initEffectsHooks()
    {
        init();        
    }
	
	private void 	adjustFireToCurrentType(Vector3 pTarget)
	{
		int typeOfWeapon = GameGlobalVariables.TypeOfWeapon.FIRE_TYPE;
		if(!_hook)
		{
			initEffectsHooks();
			if(!_hook)
				return;
		}
		
		// Type 0 gives a plain white beam with slower UV scrolling. Any other type gives a
		// red-to-white beam with twice the scroll rate, plus an impact decal, trails and sparks at
		// the target.
		if (typeOfWeapon == 0)
		{
			_fx_line.SetColors(Color.white, Color.white);
			_animUV.uvAnimationRate.x = -2f;
		}
		else
		{
			_animUV.uvAnimationRate.x = -4f;

			_fx_line.SetColors(Color.red, Color.white);

			Vector3 attackedObjPos		= pTarget;
			GameObject decalCircleFire  = GameObjectFactory.getGameObject(PrefabEnum.GLOWING_PLANE,true,attackedObjPos + 0.1f*Vector3.up);

			StartCoroutine(destroyGlowingPlaneAfterDelay(decalCircleFire));
			
			createTrailsAround(attackedObjPos);

			createFireSparks(attackedObjPos);
		}
	}

	IEnumerator destroyGlowingPlaneAfterDelay(GameObject pGO)
	{
		yield return new WaitForSeconds(2f);
		GameObjectFactory.putOffGameObject (PrefabEnum.GLOWING_PLANE, pGO);
	}
	
	private void createFireSparks(Vector3 pTarget)
	{
		if(!_hook)
			return;
		GameObject fireSparks 	= GameObjectFactory.getGameObject(PrefabEnum.FIRE_SPARKS,true,_hook.position,Quaternion.identity,1.1f);
		fireSparks.transform.LookAt(pTarget);
	}
	
	private void createTrailsAround(Vector3 pTarget)
	{
		if(!_hook)
			return;
		FlyThereAndDestroy tempFlyThereAndDestroy 	= null;
		// startAngle lies in [0, π). The three trails add offsets of 2π, π and 2π/3 to it.
		float startAngle 					= Random.Range(0f,100f)%Mathf.PI;
		for(int i=0,cc=3;i<cc;i++)
		{
			GameObject go				= GameObjectFactory.getGameObject(PrefabEnum.FIRE_TRAIL,true,_hook.position,Quaternion.identity,0.5f);
			tempFlyThereAndDestroy 		= go.GetComponent<FlyThereAndDestroy>();
			// Origin and destination are set before Start is sent again, so the pooled trail
			// starts from the current hook and heads for the current target.
			tempFlyThereAndDestroy.origin= _hook.position;
			tempFlyThereAndDestroy.destination = pTarget;
			tempFlyThereAndDestroy.SendMessage("Start");
			tempFlyThereAndDestroy.startAngle = startAngle + 2*Mathf.PI/(i+1);			
		}
	}
	
	private void updateInitPos()
	{
		// After 0.5 seconds the timer removes itself. Until then, the first line point follows the
		// line's transform each frame.
		if(Time.time - _initTimer > 0.5f)
		{
			FTimer.destroyTimer(ref _timer);
			return;
		}
		if(!_fx_line)
			return;
		_fx_line.SetPosition(0, _fx_line.transform.position);
	}
	
	/// <summary>
	/// Finds the four effect children by name and gets the hand hook. UV animation stays disabled
	/// until Fx_Enable.
	/// </summary>
	public void init()
	{
		fireShootFX = PrefabRetriever.GetPrefab("-Effects/shootFX/crystal") as GameObject;

		_Fx_FireLaser 		= GetChildGameObject("Fx_FireLaser");
		_Fx_FireBall 		= GetChildGameObject("Fx_FireBall");
		Fx_FireBallSparks 	= GetChildGameObject("Fx_FireBallSparks");
		_Fx_FireBallGlow	= GetChildGameObject("Fx_FireBallGlow");
		
		_fx_line 			= _Fx_FireLaser.GetComponent<LineRenderer>();
		_fx_ball 			= _Fx_FireBall.particleSystem;
		_fx_sparks 			= Fx_FireBallSparks.particleEmitter;
			
		_hook				= MainSwitchController.getInstance().getEffectHandHook();

		_animUV				= _hook.gameObject.GetComponent<AnimatedUVs>();
		_animUV.enabled		= false;
	}
	
	private void Fx_Enable(Vector3 position)
	{
		if(_fx_line == null)
			init();
		_Fx_FireBallGlow.transform.position		= position;
		_Fx_FireBallGlow.particleEmitter.Emit();
		
		_fx_line.enabled 						= true;
		_fx_line.SetPosition(0, _fx_line.transform.position);
        _fx_line.SetPosition(1, position);
		_Fx_FireLaser.renderer.material.mainTextureScale = new Vector2(Vector3.Distance(position, _fx_line.transform.position)/_DEFAULT_TEXTURE_DIVISOR_ACCORDING_TO_DISTANCE, 1);
		
		_fx_ball.Emit(1);
		_fx_sparks.emit        					= true;
		
		_animUV.enabled							= true;
	}
	
	private void Fx_Disable()
	{
        // Any exception in these shutdown steps is caught and ignored, so the steps after a
        // failing one are skipped without breaking the coroutine.
        try
        {
            _Fx_FireBallGlow.particleEmitter.emit   = false;
            _animUV.resetLastOffsetState();
            _animUV.enabled= false;
            _fx_line.enabled = false;
            _fx_sparks.emit = false;
        }
        catch { }
	}
	
	private GameObject GetChildGameObject(string withName)
	{
		Transform[] ts = this.transform.GetComponentsInChildren<Transform>();
		foreach(Transform t in ts)
			if(t.gameObject.name == withName)
				return t.gameObject;
		// A missing child turns Shoot into a no-op for this component from then on.
		isActivate = false;
		return null;
	}
	
	IEnumerator DisableEffect(float delay)
	{
		yield return new WaitForSeconds(delay);
		Fx_Disable();
	}

	
}
