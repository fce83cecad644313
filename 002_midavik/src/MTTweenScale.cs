/*
 * Pops the object in from 5% of its x and y scale to the scale captured at TweenIn, and back out;
 * z becomes 1.
 */
using UnityEngine;

public class MTTweenScale : MTTween {

	Vector3 _initScale;

	public override void TweenIn() {

		_initScale 							= gameObject.transform.localScale;
		gameObject.transform.localScale 	= new Vector3(_initScale.x * 0.05f, _initScale.y * 0.05f, 1);
		iTween.ScaleTo(gameObject, _initScale, tweenTime);

	}
	
	public override void TweenOut() {

		iTween.ScaleTo(gameObject, new Vector3(_initScale.x * 0.05f, _initScale.y * 0.05f, 1), tweenTime);
		
	}

}
