/*
 * Removes its own component at Start, leaving its GameObject in place.
 */
using UnityEngine;

public class MobileConsoleController : MonoBehaviour
{
	void Start ()
	{
	    Destroy(this);
	}
}
