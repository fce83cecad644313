/*
 * Destroys the GameObject this component is attached to when kill is called.
 */
using UnityEngine;

public class DragTransformMineBlue : MonoBehaviour {
	
	public void kill(){
		Destroy(gameObject);
	}


}
