/*
 * Positions the object at a proportion of the main camera's viewport, at the object's current
 * depth along the camera's view direction. It then shifts the object by its half-width and
 * half-height times the alignment values. The point is computed in the camera's local space and
 * written to localPosition, keeping the local z.
 */
using UnityEngine;

public class MTViewPortAlignment : MonoBehaviour {
	
	public float screenHeightProportion = 0.5f;
	public float screenWidthProportion = 0.5f;	
	
	public bool isEdit;

	public vAligment verticalAlignment;
	public hAligment horizontalAlignment;	
	
	private Camera _currentCamera;
	private float _width;
	private float _height;
	
	
	void Awake(){
		Refresh();
	}
	
	public void Refresh(){
		// The camera is looked up once and cached; with no camera, Refresh does nothing.
		if(!_currentCamera){
			Debug.Log("REFRESH CAMERA");
			_currentCamera = CameraSelection.getMainCamera();
			if(_currentCamera){
				_currentCamera.transparencySortMode = TransparencySortMode.Orthographic;
			}
			else{
				return;
			}
		}
			
		
		checkMeasures();
		
		float distanceBaseOnCameraNormal = Vector3.Dot(gameObject.transform.position - _currentCamera.transform.position, _currentCamera.transform.forward);
		float localZ = gameObject.transform.localPosition.z;
		
		Vector3  cameraViewPort = _currentCamera.transform.InverseTransformPoint(_currentCamera.ViewportToWorldPoint(
			new Vector3(screenWidthProportion, screenHeightProportion, distanceBaseOnCameraNormal)));
		
		
		// Casting each alignment to int gives the number of half-extents to shift by.
		gameObject.transform.localPosition = new Vector3(cameraViewPort.x + ((int)horizontalAlignment)*_width, 
		                                  cameraViewPort.y + ((int)verticalAlignment)*_height, localZ);
	}
	
	
	
	
	private void checkMeasures(){
		Quaternion tempRotate = gameObject.transform.rotation;
		
		// Bounds are aligned to the world axes, so rotation is cleared while measuring and then
		// restored, which gives unrotated extents.
		gameObject.transform.rotation = Quaternion.identity;
		if(collider != null){
			Bounds localBounds = collider.bounds;
			_width = localBounds.extents.x;
			_height = localBounds.extents.y;
		}
		else if(renderer != null){			
			_width = renderer.bounds.extents.x;
			_height = renderer.bounds.extents.y;
		}
		else{
			_width = gameObject.transform.lossyScale.x/2;
			_height = gameObject.transform.lossyScale.y/2;
		}
		gameObject.transform.rotation = tempRotate;
		
	}	
}
