/*
 * Drives a scrollbar in the track's local units: the thumb's y scale is set to the target's ratio
 * and its local y moves across the remaining length. Screen borders of the track are read once
 * when a press starts and then used to turn the mouse y into a 0..1 ratio while dragging.
 */
using UnityEngine;

public class MTScrollBarTexture : MonoBehaviour 
{
	public GameObject barBackground;
	public GameObject scroller;
	[HideInInspector]
	public IScrollBarTarget scrollTarget;
	public int sizeInUnits = 10;
	
	private float scaleDiff = 1;
	private float scrollLength = 1;
	
	private float startingPosition = 0;
	
	private bool scrollInProgress = false;
	private Camera currentCamera;
	
	private Vector3 top;
	private Vector3 bottom;
	
	private float topBorder = 0;
	private float barHeight = 0;
	
	public void Init() {
		if ( scrollTarget == null ) return;
		
		RecalculateScrollerSize();
		
		SetScrollerAtPosition(0);
		
		
		MTButton btn = scroller.GetComponent<MTButton>();
		btn.onTapBegin += startScroll;
		btn.onTapCancel += endScroll;
		btn.onTapEnd += endScroll;
		
		// The camera is fetched only here, after the size and position calls, which do not use it.
		currentCamera = CameraSelection.getMainCamera();
		
		top = barBackground.transform.position;
		// Integer division: sizeInUnits 11 gives -5, not -5.5.
		top.y = sizeInUnits/-2;
		
		bottom = barBackground.transform.position;
		bottom.y = sizeInUnits/2;
		
		MTButton barBackGroundbtn = barBackground.GetComponent<MTButton>();
		barBackGroundbtn.onTapBegin += jumpScroller;
	
	}
	
	public void RecalculateScrollerSize() {
			scaleDiff = scrollTarget.GetScreenToDataRatio();
			Vector3 t = scroller.transform.localScale;
			t.y = scrollTarget.GetScreenToDataRatio();
			scroller.transform.localScale = t;
			
			// With sizeInUnits 10 and ratio 0.4, scrollLength is 6 and startingPosition -3, so
			// SetScrollerAtPosition puts the thumb at local y -3 for 0 and 3 for 1.
			scrollLength = (1 - scaleDiff) * sizeInUnits;
		
			startingPosition = scrollLength/2*-1;
	}
	public void SetScrollerAtPosition(float ratio) {
		
		Vector3 pos = scroller.transform.localPosition;
		pos.y = startingPosition + scrollLength*ratio;
			
		scroller.transform.localPosition = pos;
		
		scrollTarget.DisplayFrom(ratio);
	}
	
	void startScroll(GameObject button) {
		scrollInProgress = true;
		UpdateBorder();
	}
	
	void UpdateBorder() {
		// Borders are cached here and only refreshed on press or tap, so a track moved during a
		// drag is not picked up until the next press.
		topBorder = currentCamera.WorldToScreenPoint(barBackground.transform.TransformPoint(top)).y;
		float botBorder = currentCamera.WorldToScreenPoint(barBackground.transform.TransformPoint(bottom)).y;
		
		barHeight = topBorder - botBorder;
	}
	
	float MouseToScrollerPosition() {
		float ratio = (topBorder - Input.mousePosition.y) / barHeight;
		
		if ( ratio < 0 ) {
			ratio = 0;
		} else if ( ratio > 1 ) {
			ratio = 1;
		}
		
		return ratio;
	}
	
	void jumpScroller(GameObject button) {
		UpdateBorder();
		SetScrollerAtPosition(MouseToScrollerPosition());
	}
	
	void endScroll(GameObject button) {
		scrollInProgress = false;
	}
	
	void Update () {
		if ( !scrollInProgress ) return;
		if ( currentCamera == null ) return;
		SetScrollerAtPosition(MouseToScrollerPosition());
	}
	
	public void Clean() {
		scrollInProgress = false;
		currentCamera = null;
		MTButton btn = scroller.GetComponent<MTButton>();
		MTButton barBackGroundbtn = barBackground.GetComponent<MTButton>();
		btn.onTapBegin -= startScroll;
		btn.onTapCancel -= endScroll;
		btn.onTapEnd -= endScroll;
		barBackGroundbtn.onTapBegin -= jumpScroller;
	}
}
