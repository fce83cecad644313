/*
 * Drives a trail along a Bezier curve built from child points A, B and C. begin restores the tint
 * and starts particle emission, updateEffect places the trail at a progress the caller supplies,
 * and end stops emission and fades the tint toward black.
 */
using UnityEngine;
using System.Collections;

public class OnBuyItemEffectParticleSystem : MonoBehaviour
{
	public FBezierCurve curve;

	private const int _PARTICLES_COUNT = 30;
	private Color _begTrailColor = new Color(0.015686275f, 0.49411765f, 0.43137255f, 0.0f);
	
	private Transform _trail;
	private ParticleEmitter _particleEmitter;
	private Material _material;
	private Transform[] _helpPoints;

	private void Awake(){		
		_helpPoints		= new Transform[3];
		_helpPoints[0]	= transform.Find("A");
		_helpPoints[1]	= transform.Find("B");
		_helpPoints[2]	= transform.Find("C");
		_trail 			= transform.Find("trail");
		_particleEmitter= (_trail.Find("particles") as Transform).GetComponent<ParticleEmitter>();
		// A shared material means these tint changes reach every renderer that uses it.
		_material		= _trail.renderer.sharedMaterial;
		
		reInitBezierCurve();
	}
	
	public void begin(){
		_material.SetColor("_TintColor", _begTrailColor);		
		_particleEmitter.emit = true;
		// Cancels any fade still running so it cannot darken the tint just restored.
		StopCoroutine("iStartFadingOut");
	}	
	
	public void end () {
		_particleEmitter.emit = false;
		fadeOut();
	}
	
	/// <summary>
	/// Call this again after A, B or C move, since the curve receives their positions as copied
	/// Vector3 values.
	/// </summary>
	public void reInitBezierCurve(){
		curve = new FBezierCurve(_helpPoints[0].position, _helpPoints[1].position, _helpPoints[2].position);
	}
		
	public void updateEffect(float pProgress){
		if(curve == null){
			return;
		}
		_trail.position 	= curve.GetPoint(pProgress);

	}

	public void fadeOut(){
		StopCoroutine("iStartFadingOut");
		StartCoroutine("iStartFadingOut");
	}
	
	private IEnumerator iStartFadingOut(){
		Color lColor = Color.black;		
		while(true){			
			bool lIsFinished = true;						
			lColor = _material.GetColor("_TintColor");
			// Removes a third per second from each channel, so the starting green of about 0.494
			// reaches zero after roughly 1.5 seconds.
			lColor -= (Time.deltaTime / 3.0f) * Color.white;
			_material.SetColor("_TintColor", lColor);			
			if(lColor.r > 0.0f || lColor.g > 0.0f || lColor.b > 0.0f){
				lIsFinished = false;
			}
			
			yield return null;
			
			if(lIsFinished){
				break;
			}
		}
	}
}
