/*
 * Static helpers that start a named clip from its first or last frame, with the speed sign
 * matching the direction, and that freeze an Animation by toggling its component.
 */
using UnityEngine;

public class AnimationTools {

	public AnimationTools() { }
	
	public static void playAnim(Animation pAnim, string pAnimName, bool pForward, float? adjustSpeed = null) {
		AnimationState anim = pAnim[pAnimName];
		
		anim.normalizedTime = pForward ? 0 : 1;
		
		float speed = adjustSpeed.HasValue ? adjustSpeed.Value : anim.speed;
		anim.speed = pForward ? Mathf.Abs(speed) : -Mathf.Abs(speed);
		
		pAnim.Play(pAnimName);
	}

	public static void pauseAnimation(Animation pAnim, bool pPause) {
		if (pAnim == null) {
			return;
		}

		pAnim.enabled = !pPause;
	}

}
