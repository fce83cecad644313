/*
 * Slides the object in from, and out to, one screen edge with iTween. calculateDifference works in
 * the main camera's local space at the object's depth. It measures from the viewport centre to the
 * chosen edge and adds half the object's size, giving an offset that puts the object just past
 * that edge. TweenIn jumps to that offset as localPosition and moves back by its negation;
 * TweenOut moves out by it.
 */
using UnityEngine;

public class MTTweenMove : MTTween {

	public 	MTTweenDirection direction 	= MTTweenDirection.top;

	public override void TweenIn() {
		Vector3 diff 			= calculateDifference();
		gameObject.transform.localPosition 	= diff;
		iTween.MoveBy(gameObject, -diff, tweenTime);
	}
	
	public override void TweenOut() {
		iTween.MoveBy(gameObject, calculateDifference(), tweenTime);
	}
	
	Vector3 calculateDifference() {
		Camera mainCamera 		= CameraSelection.getMainCamera();
		// Depth of the object along the camera's forward axis, so the viewport points are taken on
		// the object's plane.
		float 	zdif 			= Vector3.Dot(gameObject.transform.position - mainCamera.transform.position, mainCamera.transform.forward);		
		Vector3 centerWorld 	= Vector3.zero;
		Vector3 centerScreen 	= mainCamera.transform.InverseTransformPoint(mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, zdif)));
		
		float 	distance 		= 0;
		Vector3 objScale;
			
		// A BoxCollider's size scaled by local x and y scale serves as the object's extent;
		// otherwise lossyScale is used.
		if(gameObject.collider != null && gameObject.collider is BoxCollider) {			
			objScale = ((BoxCollider)gameObject.collider).size;
			objScale.x *= gameObject.transform.localScale.x;			
			objScale.y *= gameObject.transform.localScale.y;
		} else {
			objScale = gameObject.transform.lossyScale;
		}		
		
		if(direction == MTTweenDirection.top) {
			centerWorld 	= mainCamera.transform.InverseTransformPoint(mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 1f, zdif)));
			distance 		= (centerScreen - centerWorld).magnitude;
			// For example, 5 units from centre to top edge and a height of 2 give (0, 6, 0).
			distance 		+= objScale.y / 2;
			return new Vector3(0, distance, 0);
			
		} else if(direction == MTTweenDirection.bottom) {			
			centerWorld 	= mainCamera.transform.InverseTransformPoint(mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0f, zdif)));
			distance 		= (centerScreen - centerWorld).magnitude;
			distance 		+= objScale.y / 2;
			return new Vector3(0, -distance, 0);
		
		} else if(direction == MTTweenDirection.left) {			
			centerWorld 	= mainCamera.transform.InverseTransformPoint(mainCamera.ViewportToWorldPoint(new Vector3(0f, 0.5f, zdif)));
			distance 		= (centerScreen - centerWorld).magnitude;
			distance 		+= objScale.x / 2;
			return new Vector3(-distance, 0, 0);

		} else if(direction == MTTweenDirection.right) {
			centerWorld 	= mainCamera.transform.InverseTransformPoint(mainCamera.ViewportToWorldPoint(new Vector3(1f, 0.5f, zdif)));
			distance 		= (centerScreen - centerWorld).magnitude;
			distance 		+= objScale.x / 2;
			return new Vector3(distance, 0, 0);
		} else {
			return Vector3.zero;
		}
	}

}
