/*
 * Plays the "ShieldHit" animation on the child "LowSphereHit" whenever a trigger collider enters,
 * then crossfades back to "ShieldIdle" 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Fx_ShieldControl : MonoBehaviour {

	private  Animation _animation;
	// Use this for initialization
	private void Start () {
		_animation = transform.FindChild ("LowSphereHit").gameObject.animation;
	}
	
	public void  GetHit() {
		StartCoroutine ("IdleDelay");
		if(_animation != null){
			_animation.Play("ShieldHit");
		}
	}
	
	
	private void OnTriggerEnter(Collider other) {
		GetHit ();
	}
	
	
	private IEnumerator IdleDelay() {
		yield return new WaitForSeconds(0.1f);
		_animation.CrossFade("ShieldIdle");
	}
}
