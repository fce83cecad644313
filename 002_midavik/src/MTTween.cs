/*
 * Base for show and hide tweens; subclasses override both and read tweenTime.
 */
using UnityEngine;

public class MTTween : MonoBehaviour {
	public 	float 	tweenTime 		= 0.5f;
	public 	virtual void TweenIn(){}
	public 	virtual void TweenOut(){}
}
