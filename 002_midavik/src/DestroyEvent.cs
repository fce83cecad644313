/*
 * Destroys the whole GameObject this component sits on when DestroyEventFunc is called.
 */
using UnityEngine;

public class DestroyEvent : MonoBehaviour
{
	public void DestroyEventFunc(){

		Destroy(gameObject);
	}
}
