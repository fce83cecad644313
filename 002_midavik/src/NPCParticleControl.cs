/*
 * Counts down GamePlay.NPC.WAIT_BEFORE_DESTROY_NPC, then sets both emitters' emission to zero and
 * destroys the object two seconds later, letting the remaining particles fade. This happens only
 * when both emitters are assigned.
 */
using UnityEngine;
using System.Collections;

public class NPCParticleControl : MonoBehaviour 
{
	private float _countTimeToDestory;
	public ParticleEmitter innerParticle;
	public ParticleEmitter outerParticle;
	// Use this for initialization
	void Start () 
	{
		_countTimeToDestory = GamePlay.NPC.WAIT_BEFORE_DESTROY_NPC;
	}
	
	// Update is called once per frame
	void Update () 
	{
		_countTimeToDestory -= Time.deltaTime;
		if(_countTimeToDestory <= 0 && innerParticle != null && outerParticle != null)
		{
			innerParticle.minEmission = 0;
			innerParticle.maxEmission = 0;
			
			outerParticle.minEmission = 0;
			outerParticle.maxEmission = 0;
			StartCoroutine(waitBeforeDestoy(2.0f));
		}
	}
	
	private IEnumerator waitBeforeDestoy(float delay)
	{
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}
}
