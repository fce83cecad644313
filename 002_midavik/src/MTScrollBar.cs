/*
 * Drives a vertical scrollbar whose thumb is sized and placed in screen pixels, measuring the
 * thumb and track renderer bounds through the main camera on every call. Dragging the thumb or
 * tapping the track converts the mouse y into a ratio from 0 at the top to 1 at the bottom, moves
 * the thumb there and passes the ratio to the scroll target. Init must run after scrollTarget is
 * set, and Clean removes the handlers Init added.
 */
using UnityEngine;

public class MTScrollBar : MonoBehaviour {
	
	public GameObject barBackground;
	public GameObject scroller;
	[HideInInspector]
	public IScrollBarTarget scrollTarget;
	public int sizeInUnits = 10;
	
	private bool scrollInProgress = false;
	private Camera currentCamera;
	
	public void Init() {
		// Without a target nothing is wired and currentCamera stays null, so Update does nothing.
		if (scrollTarget == null) return;

		// The camera must be fetched before the size and position calls below, which use it.
		currentCamera = CameraSelection.getMainCamera();

		RecalculateScrollerSize();

		SetScrollerAtPosition(0);

		MTButton btn = scroller.GetComponent<MTButton>();
		btn.onTapBegin += startScroll;
		btn.onTapCancel += endScroll;
		btn.onTapEnd += endScroll;

		MTButton backgroundbtn = barBackground.GetComponent<MTButton>();
		backgroundbtn.onTapBegin += jumpScroller;
	}
	
	public void RecalculateScrollerSize() {
		
		Vector3 screenScroller = currentCamera.WorldToScreenPoint(new Vector3(scroller.renderer.bounds.center.x, scroller.renderer.bounds.max.y, scroller.transform.position.z));		
		Vector3 screenScroller2 = currentCamera.WorldToScreenPoint(new Vector3(scroller.renderer.bounds.center.x, scroller.renderer.bounds.min.y, scroller.transform.position.z));		
		float scrollerHeight = screenScroller.y - screenScroller2.y;

		Vector3 screenEdge = currentCamera.WorldToScreenPoint(new Vector3(barBackground.renderer.bounds.center.x, barBackground.renderer.bounds.max.y, barBackground.transform.position.z));
		Vector3 screenEdge2 = currentCamera.WorldToScreenPoint(new Vector3(barBackground.renderer.bounds.center.x, barBackground.renderer.bounds.min.y, barBackground.transform.position.z));
		float scrollAreaSize = screenEdge.y - screenEdge2.y;
		
		float aspectRatio = scrollTarget.GetScreenToDataRatio();
		// The ratio is clamped to 0..1, so a target reporting 2 gives a thumb as tall as the
		// track.
		aspectRatio = Mathf.Min(Mathf.Max(aspectRatio, 0), 1);
		float scrollAreaScreenSize = scrollAreaSize;
		float scrollSize = scrollAreaScreenSize * aspectRatio;
		
		Vector3 t = scroller.transform.localScale;
		// Scale is multiplied by the wanted height over the current one, so a 50 px thumb wanting
		// 100 px has its y scale doubled at that moment.
		if (scrollerHeight > 0) t.y *= scrollSize/scrollerHeight;
		scroller.transform.localScale = t;
			
	}
	
	public void SetScrollerAtPosition(float ratio) {
		
		Vector3 screenScroller = currentCamera.WorldToScreenPoint(new Vector3(scroller.renderer.bounds.center.x, scroller.renderer.bounds.max.y, scroller.transform.position.z));		
		Vector3 screenScroller2 = currentCamera.WorldToScreenPoint(new Vector3(scroller.renderer.bounds.center.x, scroller.renderer.bounds.min.y, scroller.transform.position.z));		
		float scrollerHeight = screenScroller.y - screenScroller2.y;

		Vector3 screenEdge = currentCamera.WorldToScreenPoint(new Vector3(barBackground.renderer.bounds.center.x, barBackground.renderer.bounds.max.y, barBackground.transform.position.z));
		Vector3 screenEdge2 = currentCamera.WorldToScreenPoint(new Vector3(barBackground.renderer.bounds.center.x, barBackground.renderer.bounds.min.y, barBackground.transform.position.z));

		float scrollAreaSize = screenEdge.y - screenEdge2.y;
		// Travel is the track height minus the thumb height, and the thumb centre sits half a
		// thumb below the track top at ratio 0. With a 400 px track and a 100 px thumb, ratio 0.5
		// places the centre 50 + 150 = 200 px below the top.
		float scrollMaxAreaSize = scrollAreaSize - scrollerHeight;


		Vector3 pos = new Vector3(screenEdge.x, screenEdge.y - scrollerHeight/2 - scrollMaxAreaSize * ratio, screenEdge.z);

		pos = currentCamera.ScreenToWorldPoint(pos); 
			
		// Only x and y come from the screen conversion; z is kept so the thumb stays at its own
		// depth.
		pos.z = scroller.transform.position.z;
		
		scroller.transform.position = pos;
		
		scrollTarget.DisplayFrom(ratio);
		
	}
	
	void startScroll(GameObject button) {
		scrollInProgress = true;
	}
	
	void UpdateBorder() {
	}
	
	float MouseToScrollerPosition() {
		Vector3 screenScroller = currentCamera.WorldToScreenPoint(new Vector3(scroller.renderer.bounds.center.x, scroller.renderer.bounds.max.y, scroller.transform.position.z));		
		Vector3 screenScroller2 = currentCamera.WorldToScreenPoint(new Vector3(scroller.renderer.bounds.center.x, scroller.renderer.bounds.min.y, scroller.transform.position.z));		
		float scrollerHeight = screenScroller.y - screenScroller2.y;

		Vector3 screenEdge = currentCamera.WorldToScreenPoint(new Vector3(barBackground.renderer.bounds.center.x, barBackground.renderer.bounds.max.y, barBackground.transform.position.z));
		Vector3 screenEdge2 = currentCamera.WorldToScreenPoint(new Vector3(barBackground.renderer.bounds.center.x, barBackground.renderer.bounds.min.y, barBackground.transform.position.z));

		float scrollMaxAreaSize = screenEdge.y - screenEdge2.y - scrollerHeight;
		 
		// Inverse of SetScrollerAtPosition: with the numbers above, a mouse 200 px below the track
		// top gives (200 - 50) / 300 = 0.5.
		float ratio = (screenEdge.y - scrollerHeight/2 - Input.mousePosition.y) / scrollMaxAreaSize;
		
		if ( ratio < 0 ) {
			ratio = 0;
		} else if ( ratio > 1 ) {
			ratio = 1;
		}
		
		return ratio;
	}
	
	void jumpScroller(GameObject button) {
		SetScrollerAtPosition(MouseToScrollerPosition());
	}

	
	void endScroll(GameObject button) {
		scrollInProgress = false;
	}
	
	void Update () {
		if ( !scrollInProgress ) return;
		if ( currentCamera == null ) return;
		// While the thumb is pressed, it follows the mouse every frame until onTapEnd or
		// onTapCancel fires.
		SetScrollerAtPosition(MouseToScrollerPosition());
	}
	
	/// <summary>
	/// Clean must be called before another Init, or each handler is added twice.
	/// </summary>
	public void Clean() {
		scrollInProgress = false;
		currentCamera = null;
		MTButton btn = scroller.GetComponent<MTButton>();
		MTButton backgroundbtn = barBackground.GetComponent<MTButton>();
		btn.onTapBegin -= startScroll;
		btn.onTapCancel -= endScroll;
		btn.onTapEnd -= endScroll;
		backgroundbtn.onTapBegin -= jumpScroller;
	}
	
}
