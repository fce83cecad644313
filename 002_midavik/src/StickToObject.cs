/*
 * Each frame copies target's world position onto this object and does nothing while target is
 * unset.
 */
using UnityEngine;

public class StickToObject : MonoBehaviour
{
	public Transform target ;
	
	private Transform _myTransform ;
	
	void Start()
	{
		_myTransform = gameObject.GetComponent<Transform>();
	}
	
	void Update()
	{
		if(target)
		{
			_myTransform.position = target.position ;
		}
	}
}
