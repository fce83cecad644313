/*
 * Turns touches on a ReplicatorV2 handle into open fractions from 0 to 1 for Root.RequestOpen.
 * SetOpen positions the handle, and Locked blocks all input.
 */
using UnityEngine;

public class ReplicatorV2TouchTarget : UIEventTrigger {
	public ReplicatorV2 Root;
	protected bool isDragging;
	protected Vector3 dragStartPos;
	protected float maxOpen;
	protected Vector3 OpenPos;
	public float OpenScale;
	public bool Locked = false;

	// Use this for initialization
	void Start () {
		maxOpen = Root.maxOpen;
		OpenPos = new Vector3(0,0,0);
		Locked = false;
	}
	
	public void SetOpen(float value) {
		OpenPos.y = value * maxOpen;
		this.transform.localPosition = OpenPos;
	}
	
	void OnPress (bool isDown){
        if (Locked){return;}

		if (isDown){
			dragStartPos = OpenPos;
            isDragging = true;
        }else{
			 isDragging = false;
		 }
    }
	
	void OnDrag(Vector2 delta){
        if (Locked){return;}
        
		 // For example, with maxOpen 100, OpenScale 1, OpenPos.y 40 and a drag of 10, a is 50 and
		 // Root is asked for 0.5.
		 var a = Mathf.Clamp(OpenScale * (OpenPos.y + delta.y), 0, maxOpen); 
		 Root.RequestOpen(Mathf.Clamp01(a/maxOpen),this);
	}
	
	void Update(){
        if (Locked){return;}
        
		if (isDragging){
		
		} else {
			// While released, each frame requests 95% of the current fraction, so y 50 out of 100
			// asks for 0.475.
			Root.RequestOpen( OpenScale * transform.localPosition.y * 0.95f/maxOpen, this);
		}
	}
}
