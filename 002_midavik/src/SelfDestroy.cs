/*
 * Removes its object after destoryAfterSeconds, starting in Start unless the object is pooled; for
 * pooled objects, initSelfDestroy must be called explicitly.
 */
using UnityEngine;

public class SelfDestroy : FMonoBehaviour
{

	public float destoryAfterSeconds = _DEFAULT_DESTROY_DELAY;
    
	private const float _DEFAULT_DESTROY_DELAY = 2.99f ;
	
    void Start()
    {
		if(isPooled() == false)
		{
        	initSelfDestroy();
		}
    }
   
	public void initSelfDestroy()
	{
		StopAllCoroutines();
		removeSelfAfterDelay(destoryAfterSeconds);
	}
   
}
