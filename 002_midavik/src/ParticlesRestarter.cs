/*
 * Stops and empties every legacy and Shuriken particle effect under this object, and can later
 * turn them back on. resetParticles clears particles and disables emission on the ParticleSystem,
 * ParticleEmitter and ParticleRenderer components it finds in the hierarchy. emitParticles
 * re-enables them through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class ParticlesRestarter : FMonoBehaviour
{
	public void resetParticles()
	{
		// GetComponentsInChildren skips inactive objects, so the root is switched on for the
		// search and then restored to its earlier state at the end.
		bool lOldActiveState = gameObject.activeSelf ;

		if(!lOldActiveState)
		{
			gameObject.SetActive(true);
		}

		ParticleAnimator[] lPArray = transform.GetComponentsInChildren<ParticleAnimator>();
		foreach(ParticleAnimator lP in lPArray)
		{
			// Keeps the legacy animator from destroying the object once its emitters run out of
			// particles.
			lP.autodestruct = false ;
		}

		ParticleSystem[] lPSArray = transform.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem lPS in lPSArray)
		{
			lPS.Clear();
			lPS.SetParticles(new ParticleSystem.Particle[] { }, 0);
			lPS.enableEmission = false ;
		}

		ParticleEmitter[] lPEArray = transform.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter lPE in lPEArray)
		{
			lPE.ClearParticles();
			lPE.particles = new Particle[] { };
			lPE.enabled = false ;
			lPE.emit = false ;
		}

		ParticleRenderer[] lPRArray = transform.GetComponentsInChildren<ParticleRenderer>();
		foreach(ParticleRenderer lPR in lPRArray)
		{
			lPR.enabled = false ;
			lPR.particleEmitter.ClearParticles();
			lPR.particleEmitter.emit = false ;
		}

		if(gameObject.activeSelf != lOldActiveState)
		{
			gameObject.SetActive(lOldActiveState);
		}
	}
	
	public void emitParticles()
	{
		StartCoroutine( emitParticlesLittleBitLater() );
	}
	
	private IEnumerator emitParticlesLittleBitLater()
	{
		// Emission resumes only after the current frame has rendered. The object must be active,
		// since Unity does not start coroutines on inactive objects.
		yield return new WaitForEndOfFrame();

		ParticleSystem[] lPSArray = transform.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem lPS in lPSArray)
		{
			lPS.enableEmission = true ;
		}

		ParticleEmitter[] lPEArray = transform.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter lPE in lPEArray)
		{
			lPE.enabled = true ;
			lPE.emit = true ;
			lPE.Emit();
		}
		
		ParticleRenderer[] lPRArray = transform.GetComponentsInChildren<ParticleRenderer>();
		foreach(ParticleRenderer lPR in lPRArray)
		{
			lPR.enabled = true ;
			lPR.particleEmitter.emit = true ;
			lPR.particleEmitter.Emit();
		}
	}
}
