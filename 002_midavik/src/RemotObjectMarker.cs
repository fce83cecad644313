/*
 * An empty component type with no fields or behaviour.
 */
using UnityEngine;


public class RemotObjectMarker : MonoBehaviour
{
	public RemotObjectMarker ()
	{
	}
}
