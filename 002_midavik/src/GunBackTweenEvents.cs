/*
 * Component that re-enables itself and writes a debug log line when its tween-completion callback
 * runs.
 */
using UnityEngine;

public class GunBackTweenEvents : MonoBehaviour {
    float _durationTime = 0.0f;

    public void Start() { 
    }

	public void onCompleteTweenAnimationGun() {
		enabled = true;
		Debug.Log("GUN BACK TWEEN EVENTS -> if you see it please FIX ME");
	}
}
