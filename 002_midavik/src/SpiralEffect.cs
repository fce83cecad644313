/*
 * Moves a trail-rendering object in a widening spiral around its parent while it sinks by
 * heightOfCharacter, over 3/pSpeed seconds after a delay. runEffect resets state and starts
 * waitAndRun, which unlocks Update; Update counts yParam down, places the object and an optional
 * glowing circle, and calls turnOff when time runs out, which fires the end callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// Effect is a GameObject instantiated under the target with TrailRenderer
public class SpiralEffect : MonoBehaviour {
	
	public float speed = 0.5f;
	public float maxRadius = 1.2f;
	public float spiralSpeed = 15f;
	public float heightOfCharacter = 2.5f;
	
	public Vector3 initPos;
	public GameObject circlePrefab;
	
	private float             yParam;
	private float             radius;
	private float             beginValue;
	private bool              lockEffect = true;
	private float             _initTimeTrailRend = 0.6f;
	private TrailRenderer     _trailRenderer;
	private Action<SpiralEffect> _actionOnTheEnd;
	
	private GameObject 	_circleEffect;
	private Material 	_circleEffectMaterial;	
	
	private bool 	_shouldIHaveCircleEffect;
	private bool 	_omitSpirals;
	private float 	_progress;
	private bool 	_doesContainCircleEffect;

	// Use this for initialization
	void Awake(){
		_trailRenderer 	= gameObject.GetComponent<TrailRenderer>();
	}
	
	public void runEffect(Action<SpiralEffect> pActionOnTheEnd, float pDelay, float pSpeed, bool pShouldHaveCircleEffect = false, bool pOmitSpirals = false){
		
		// speed var is an intensity of the effect for the upper flying point
		speed = 3.0f / pSpeed;
		_omitSpirals = pOmitSpirals;
				
		_shouldIHaveCircleEffect	= pShouldHaveCircleEffect;
		_actionOnTheEnd 			= pActionOnTheEnd;
		
		_trailRenderer.enabled = false;
		
		// A random phase makes spirals started together begin at different angles.
		beginValue = UnityEngine.Random.Range(0.0f, 1000.0f);
		yParam = speed;
		transform.position = initPos;
		enabled = true;
		// Reset a length for trail effect
		_trailRenderer.time = 0;
		
		_doesContainCircleEffect = pShouldHaveCircleEffect;
		// The circle is created once and reused on later runs.
		if(pShouldHaveCircleEffect && _circleEffect == null){			
			_circleEffect = GameObjectFactory.InstantiateWithDebug(circlePrefab, Vector3.zero, circlePrefab.transform.rotation) as GameObject;			
			_circleEffectMaterial = _circleEffect.renderer.material;
			
		}

		// Stopping first makes a rerun during the delay restart the wait.
		StopCoroutine("waitAndRun");
		StartCoroutine("waitAndRun", pDelay);
	}
	
	private IEnumerator waitAndRun(float pTime){
		yield return new WaitForSeconds(pTime);
		if(_circleEffect != null){
			_circleEffect.SetActive(true);
		}
		lockEffect = false;
	}
	
	public void turnOff(bool pPerformActionOnTheEnd = true){
		if(_circleEffect != null){
			_circleEffect.SetActive(false);
		}
		
		_trailRenderer.enabled = false;
		lockEffect = true;
		enabled = false;
		
		if(pPerformActionOnTheEnd && _actionOnTheEnd != null){
			_actionOnTheEnd(this);
		}
	}
	
	public float getProgress(){
		return _progress;
	}	
	
	public bool doesContainCircleEffect(){
		return _doesContainCircleEffect;
	}	
	
	/// <summary>
	/// The circle is instantiated without a parent, so it must be destroyed here separately.
	/// </summary>
	private void OnDestroy(){
		try{
			if(_circleEffect != null){
				Destroy(_circleEffect);
			}			
		} catch(Exception e){					
			Debug.Log("e.Message: "+e.Message);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(lockEffect){
			return;
		}


		yParam -= Time.deltaTime;
		// Progress runs from 1 down to 0 as yParam falls.
		_progress = yParam/speed;

		if(_circleEffect != null && _shouldIHaveCircleEffect) {
			// Sine of progress times pi makes the tint zero at both ends and strongest, 0.7 cyan,
			// halfway.
			Color color 	= Color.cyan * Mathf.Sin(_progress * Mathf.PI) * 0.7f;

			_circleEffectMaterial.SetColor("_TintColor",  color);
			_circleEffect.transform.position = transform.parent.position - Vector3.up*0.42f;
		}
		
		if(!_omitSpirals){
			Vector3 pos = new Vector3();
			
			Vector3 initPosVertCaller = new Vector3(0, initPos.y, 0);			
			Vector3 centerVertCaller	= new Vector3(0, heightOfCharacter, 0);
			// At progress 1 the height is initPos.y; at progress 0 it is initPos.y minus
			// heightOfCharacter, 2.5 lower by default.
			Vector3 vecVertCaller 		= initPosVertCaller - centerVertCaller * (1.0f-_progress);			

			pos = vecVertCaller;
			
			// x
			pos.x = transform.parent.position.x + radius * Mathf.Cos ((beginValue + yParam)*spiralSpeed);
			// z
			pos.z = transform.parent.position.z + radius * Mathf.Sin ((beginValue + yParam)*spiralSpeed);

			transform.position 		= pos;			
			// Radius is set after placing, so each frame uses the previous frame's radius, growing
			// from 0 to maxRadius.
			radius = (speed-yParam)/speed * maxRadius;
			_trailRenderer.enabled = true;
			_trailRenderer.time = _initTimeTrailRend;
		}

		if(yParam < 0){
			turnOff();
		}
	}
}
