/*
 * Places the object against a screen edge or center, or against the screen bounds of another
 * object's renderer, with pixel offsets. UpdatePosition projects the reference bounds to screen
 * space and picks a target screen coordinate for each axis. It converts that coordinate back to
 * world space and shifts by the distance between the object's pivot and its renderer edge or
 * center. Each axis is handled on its own, NONE keeps the current coordinate, and z is always
 * kept.
 */
using UnityEngine;

public class MTRelativePosition : MonoBehaviour {
	/// <summary>
	/// Shared by all instances; when it is null, the camera from CameraSelection is used.
	/// </summary>
	public static Camera customCamera;
	public MTHorizontalScreenPosition xPositioning;
	public MTVerticalScreenPosition yPositioning;
	public float xOffset;
	public float yOffset;
	[HideInInspector]
	public GameObject xRelationParent;
	[HideInInspector]
	public GameObject yRelationParent;
	public bool updateOnAwake;
	
	void Awake() {	
		if(updateOnAwake){
			UpdatePosition();
		}
		
	}
	
	public void UpdatePosition() {
		Camera currentCamera = customCamera != null ? customCamera : CameraSelection.getMainCamera();
		
		Debug.Log("UDPATE POSITION");
		
		Vector3 desiredPositon = new Vector3(0, 0, gameObject.transform.position.z);
		
		// Without a relation parent the reference range is the full screen, 0 to Screen.width
		// across and 0 to Screen.height up.
		float minScreenX = xRelationParent == null ? 0 : currentCamera.WorldToScreenPoint(xRelationParent.renderer.bounds.min).x;
		float maxScreenX = xRelationParent == null ? Screen.width : currentCamera.WorldToScreenPoint(xRelationParent.renderer.bounds.max).x;
		float maxScreenY = yRelationParent == null ? Screen.height : currentCamera.WorldToScreenPoint(yRelationParent.renderer.bounds.max).y;
		float minScreenY = yRelationParent == null ? 0 : currentCamera.WorldToScreenPoint(yRelationParent.renderer.bounds.min).y;
		
		float deltaX;
		switch(xPositioning) {
			case MTHorizontalScreenPosition.NONE:
				desiredPositon.x = gameObject.transform.position.x; 
				break;
			case MTHorizontalScreenPosition.LEFT:
				// deltaX is the distance from the pivot to the renderer's left edge, so the edge
				// lands on the target instead of the pivot. With no renderer the pivot itself is
				// used.
				deltaX = gameObject.renderer != null ? gameObject.transform.position.x - gameObject.renderer.bounds.min.x : 0;
				desiredPositon.x = currentCamera.ScreenToWorldPoint(new Vector3(minScreenX+xOffset, 0, 0)).x + deltaX; 
				break;
			case MTHorizontalScreenPosition.RIGHT:
				deltaX = gameObject.renderer != null ? gameObject.renderer.bounds.max.x - gameObject.transform.position.x : 0;
				// The offset is subtracted here, so a positive xOffset moves the object inward
				// from the right edge, and UP does the same vertically.
				desiredPositon.x = currentCamera.ScreenToWorldPoint(new Vector3(maxScreenX-xOffset, 0, 0)).x - deltaX;
				break;
			case MTHorizontalScreenPosition.CENTER:
				deltaX = gameObject.renderer != null ? gameObject.renderer.bounds.center.x-gameObject.transform.position.x : 0;
				desiredPositon.x = currentCamera.ScreenToWorldPoint(new Vector3((maxScreenX+minScreenX)/2 + xOffset, 0 , 0)).x + deltaX;;
				break;
		}
		
		float deltaY;
		switch(yPositioning) {
			case MTVerticalScreenPosition.NONE:
				desiredPositon.y = gameObject.transform.position.y; 
				break;
			case MTVerticalScreenPosition.UP:
				deltaY = gameObject.renderer != null ? gameObject.renderer.bounds.max.y - gameObject.transform.position.y : 0;
				desiredPositon.y = currentCamera.ScreenToWorldPoint(new Vector3(0, maxScreenY-yOffset, 0)).y - deltaY; 
				break;
			case MTVerticalScreenPosition.DOWN:
				deltaY = gameObject.renderer != null ? gameObject.transform.position.y - gameObject.renderer.bounds.min.y: 0;
				desiredPositon.y = currentCamera.ScreenToWorldPoint(new Vector3(0, minScreenY + yOffset, 0)).y + deltaY;
				break;
			case MTVerticalScreenPosition.CENTER:
				deltaY = gameObject.renderer != null ? gameObject.renderer.bounds.center.y - gameObject.transform.position.y: 0;
				desiredPositon.y = currentCamera.ScreenToWorldPoint(new Vector3(0, (maxScreenY+minScreenY)/2 + yOffset, 0)).y + deltaY;
				break;
		}
		
		gameObject.transform.position = desiredPositon;
	}
	
	/// <summary>
	/// Returns false and does nothing when the object has no MTRelativePosition.
	/// </summary>
	public static bool UpdateOnObject(GameObject gObject){
		MTRelativePosition relativePosition = gObject.GetComponent<MTRelativePosition>();
		if(relativePosition){
			relativePosition.UpdatePosition();
			return true;
		}
		return false;
	}
}
