/*
 * Fades out and removes a two-emitter generator particle effect. After fadeStartTime seconds both
 * the InnerCore and OuterCore emitters drop to zero emission, and the object is destroyed
 * fadeStartTime + toDestoryTime seconds after that. For example, 1 and 2 stop emission at 1 s and
 * destroy at 4 s.
 */
using System;
using System.Collections;
using UnityEngine;

public class GeneratorParticlesSelfDestory : MonoBehaviour
{
	private void Start()
	{
		// Both child emitters must exist, or the coroutine's emission writes will fail.
		this._innerParticle = base.transform.Find("InnerCore").GetComponent<ParticleEmitter>();
		this._outerParticle = base.transform.Find("OuterCore").GetComponent<ParticleEmitter>();
		base.StartCoroutine(this.waitBeforeFadeOutParticles(this.fadeStartTime));
	}

	private IEnumerator waitBeforeFadeOutParticles(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Setting emission to zero lets the existing particles finish instead of cutting them off.
		this._innerParticle.minEmission = 0f;
		this._innerParticle.maxEmission = 0f;
		this._outerParticle.minEmission = 0f;
		this._outerParticle.maxEmission = 0f;
		base.StartCoroutine(this.waitBeforeDestoy(this.fadeStartTime + this.toDestoryTime));
		yield break;
	}

	private IEnumerator waitBeforeDestoy(float delay)
	{
		yield return new WaitForSeconds(delay);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	public float fadeStartTime;

	public float toDestoryTime;

	private ParticleEmitter _innerParticle;

	private ParticleEmitter _outerParticle;
}
