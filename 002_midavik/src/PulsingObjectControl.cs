/*
 * Pulses this object in a loop with iTween: it grows to 2.4 times its start scale while fading
 * out, then shrinks to half scale while fading in, each leg lasting time seconds.
 */
using UnityEngine;

public class PulsingObjectControl : MonoBehaviour 
{
	public float time = 0.6f ;

	private bool scaleDown;
	
	private Vector3 _startScale ;
	
	void Start()
	{
		_startScale = VectorTools.cloneVector3(transform.localScale);
		
		// Only the scale tween names onCompleteTweenAnimation, so each leg fires one callback by
		// name, which chains the next leg.
		iTween.ScaleTo(this.gameObject, iTween.Hash("time",time, "easetype", iTween.EaseType.linear,"scale",_startScale*2.4f, "oncomplete", "onCompleteTweenAnimation"));
		iTween.FadeTo(this.gameObject, iTween.Hash("time",time, "easetype", iTween.EaseType.linear,"alpha",0.0f));
		scaleDown=true;
	}
	
	public void onCompleteTweenAnimation()
	{
		if(scaleDown)
		{
			iTween.ScaleTo(this.gameObject, iTween.Hash("time",time, "easetype", iTween.EaseType.linear,"scale",_startScale/2.0f, "oncomplete", "onCompleteTweenAnimation"));
			iTween.FadeTo(this.gameObject, iTween.Hash("time",time, "easetype", iTween.EaseType.linear,"alpha",1.0f));
		}
		else
		{
			iTween.ScaleTo(this.gameObject, iTween.Hash("time",time, "easetype", iTween.EaseType.linear,"scale",_startScale*2.4f, "oncomplete", "onCompleteTweenAnimation"));
			iTween.FadeTo(this.gameObject, iTween.Hash("time",time, "easetype", iTween.EaseType.linear,"alpha",0.0f));
		}
		// scaleDown is true right after a grow leg, so a start scale of 1 runs 1 → 2.4 → 0.5 → 2.4
		// and so on.
		scaleDown = !scaleDown ;
	}
}
