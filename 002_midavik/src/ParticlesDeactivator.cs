/*
 * Switches off a particle effect's emitters in stages. initDeactivationTimes records each child
 * ParticleEmitter with its maxEnergy, sorted ascending, and startDeactivating activates the object
 * and runs a coroutine that disables the emitters in that order. It must be initialised first,
 * since the coroutine reads the stored list. After one frame the coroutine also sets a SelfDestroy
 * delay to the largest recorded maxEnergy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticlesDeactivator : FMonoBehaviour
{
	private List<KeyValuePair<GameObject, float>> _deactivationValues;

	public void initDeactivationTimes()
	{
		_deactivationValues = getDeactivationTimesFromParticles(gameObject);
	}
	public static List<KeyValuePair<GameObject, float>> getDeactivationTimesFromParticles(GameObject pGameObject)
	{
		ParticleEmitter[] lThorEmitters = pGameObject.GetComponentsInChildren<ParticleEmitter>();
		List<KeyValuePair<GameObject, float>> lDeactTimeList = new List<KeyValuePair<GameObject, float>>();
		foreach (ParticleEmitter lPE in lThorEmitters)
		{
			lDeactTimeList.Add(new KeyValuePair<GameObject, float>(lPE.gameObject, lPE.maxEnergy));
		}
		// The order matters because the coroutine waits the difference between consecutive
		// targets, so later emitters need larger values.
		lDeactTimeList.Sort((x,y)=>x.Value.CompareTo(y.Value));
		return lDeactTimeList;
	}
	public void startDeactivating()
	{
		if (!gameObject.activeSelf)
			gameObject.SetActive(true);

		StartCoroutine(deactivateExploAfterTime());
    }
    IEnumerator deactivateExploAfterTime()
    {
        yield return new WaitForEndOfFrame();
        SelfDestroy lSD = gameObject.GetComponent<SelfDestroy>();
        if (lSD != null && _deactivationValues.Count > 0)
        {//this coroutine is started with delay, so we have to adjust the destroy time  later, after the dictionary filled up..
            lSD.destoryAfterSeconds = _deactivationValues[_deactivationValues.Count - 1].Value;
        }
        float lTimeElapsedAlready = 0;
		float lFinalDuration = 0;
		foreach (KeyValuePair<GameObject, float> lKVP in _deactivationValues)
		{

			// Each target is 85% of maxEnergy, measured from the first wait. For example, values 2
			// and 4 give targets 1.7 and 3.4, so the coroutine waits 1.7 and then 1.7 again.
			countCurrentTimeForDeactivation(ref lTimeElapsedAlready, ref lFinalDuration, lKVP.Value * 0.85f);
			yield return new WaitForSeconds(lFinalDuration);
			if (lKVP.Key == null)
				Debug.LogError("GameObject has been destroyed!! It can't be since its being pooled");
			else
				disableEmitterOnGameObject(lKVP.Key);
		}
	}
	/// <summary>
	/// Counts current time for deactivation.
	/// </summary>
	/// <param name="pTimeElapsedAlready">current elapsed time</param>
	/// <param name="pFinalDuration">final time for this emitter.</param>
	/// <param name="pNextDuration">end duration time.</param>
	private void countCurrentTimeForDeactivation(ref float pTimeElapsedAlready, ref float pFinalDuration, float pNextDuration)
	{
		// Turns an absolute target into the wait still needed after earlier waits, then advances
		// the running total to that target.
		pFinalDuration = pNextDuration - pTimeElapsedAlready;
		pTimeElapsedAlready += pFinalDuration;
	}
	private void disableEmitterOnGameObject(GameObject pGO)
	{
		if (pGO == null)
		{
			return;
		}

		ParticleEmitter lPE = pGO.GetComponent<ParticleEmitter>();
		lPE.enabled = false;
		lPE.emit = false;
		lPE.ClearParticles();
		ParticleRenderer lPR = pGO.GetComponent<ParticleRenderer>();
		lPR.enabled = false;
	}
}
