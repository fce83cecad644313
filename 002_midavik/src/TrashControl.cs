/*
 * Scatters the object's child pieces with a single explosion force, then destroys the whole object
 * after destoryAfterSec seconds.
 */
using UnityEngine;
using System.Collections;

public class TrashControl : MonoBehaviour
{
	public GameObject[] trashElementsArray ;

	public float power = 205.0f ;
	public float radius = 50.0f ;
	public Vector3 centerOffset = new Vector3(0,-1,0) ;
	public float destoryAfterSec = GameGlobalVariables.SECONDS_BEFORE_TRASH_DISAPEARE ;

	// Use this for initialization
	void Start ()
	{
		// The array is rebuilt from the children, replacing any assigned value. Every child needs
		// a Rigidbody or the force call fails.
		trashElementsArray = new GameObject[gameObject.transform.childCount] ;
		for(int i=0 ; i<trashElementsArray.Length ; i++)
		{
			trashElementsArray[i] = gameObject.transform.GetChild(i).gameObject ;
			
			trashElementsArray[i].rigidbody.AddExplosionForce(power, transform.position+centerOffset, radius);
		}

		StartCoroutine( waitForSecondsBeforeDestroyed(destoryAfterSec) );
	}

	private IEnumerator waitForSecondsBeforeDestroyed(float delay)
	{
		yield return new WaitForSeconds( delay );

		Destroy( gameObject );
	}
}
