/*
 * Shows or hides the object instantly by toggling it active, ignoring tweenTime.
 */
using UnityEngine;

public class MTTweenCenter : MTTween {
	
	public override void TweenIn() {
		gameObject.SetActive(true);
	}
	
	public override void TweenOut() {
		gameObject.SetActive(false);
	}
}
