/*
 * Re-dispatches each physics collision as an "on_collision_enter" event carrying the other
 * object's transform, reusing one event object created in Awake.
 */
using UnityEngine;

public class CollisionDetector : FMonoBehaviour {

	public const string ON_COLLISION_ENTER = "on_collision_enter";

	private CustomEvent _event;

	private void Awake() {
		_event = new CustomEvent (ON_COLLISION_ENTER);
	}

	void OnCollisionEnter(Collision pCollision){
		_event.eraseData ();
		_event.addData (pCollision.transform);
		dispatchEvent (_event);
	}
}
