/*
 * Fires onTap when the first touch both begins and ends on this object's collider, judged by a
 * raycast from the main camera.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MTTap : MonoBehaviour {	
	public delegate void OnTapDelegate();
	public LayerMask  layer;

	public OnTapDelegate onTap;
	
	private bool _start;
	
	void Update () {		
		
		if(Input.touchCount == 0){
			return;
		}
	
		Touch mTouch = Input.touches[0];
				
		if(mTouch.phase == TouchPhase.Began){
			// Only the first touch is tracked, and the press must start on this object for the
			// release to count.
			_start = checkCollision(mTouch.position);
		}
		else if(mTouch.phase == TouchPhase.Ended){
			if(_start && checkCollision(mTouch.position)){
				call();
			}			
			else{
				resetTouch();
			}
		}
		else if(mTouch.phase == TouchPhase.Canceled){
			resetTouch();
		}
	}
	
	void OnDestroy(){
		onTap = null;
	}
	
	protected bool checkCollision(Vector3 touch){
		
		Ray ray = CameraSelection.getMainCamera().ScreenPointToRay(touch);
		RaycastHit  hit;
		bool isHited;
		
		// An empty layer mask makes the raycast use its default layers. The nearest hit must be
		// this collider, so any collider in front of it blocks the tap.
		if(layer.value == 0){
		isHited = Physics.Raycast(ray,out hit, int.MaxValue);
		}
		else{
		isHited = Physics.Raycast(ray,out hit, int.MaxValue, layer);
		}
		if(isHited && hit.collider == gameObject.collider){			
			return true;			
		}
		return false;
	}
	
	private void resetTouch(){
		_start = false;
	}
	
	public bool isStart(){
		return _start;
	}
	
	private void call(){
		if(onTap != null){
			onTap();		
		}
	}
}
