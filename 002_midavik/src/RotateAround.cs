/*
 * Applies initScale uniformly on Start, then turns the object about transform.up by rotationSpeed
 * times 100 degrees per second, 10 by default.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
	public float initScale = 1f;	
	public float lifetime  = 2f;
	public float rotationSpeed  = 0.1f;
	
	void Start ()
	{
		transform.localScale = new Vector3( initScale, initScale, initScale );
	}
	
	void Update ()
	{
		transform.Rotate( transform.up, rotationSpeed*Time.deltaTime*100 );
	}
}
