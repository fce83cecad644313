/*
 * Slides the train's locomotive child 90 units along the tracks with iTween, then after a random
 * pause snaps it back to its start point and repeats.
 */
using UnityEngine;

public class Train : FMonoBehaviour {

	Transform _locomotive;
	Vector3 _initPos;
	

	Vector3 _vecAlongTracks;
	
	// Use this for initialization
	void Start () {
		_locomotive = transform.Find("hybrid_train_deco_lokomotive");
		transform.position += Vector3.up * 0.01f;
		_initPos = _locomotive.position;
		// Crossing forward with down gives the locomotive's horizontal right-hand direction; a
		// forward of (0,0,1) yields (1,0,0).
		_vecAlongTracks = Vector3.Cross(_locomotive.forward, Vector3.down);
		restartAnim();
	}//end of Start()..
	
	void restartAnim(){
		_locomotive.transform.position = _initPos;
		float time = Random.Range(10f, 50f);
		iTween.MoveTo(_locomotive.gameObject, iTween.Hash("time", time, "position", _initPos + (_vecAlongTracks * 90), "EaseType", iTween.EaseType.linear));
		
		// The timer outlasts the move by 30 to 120 seconds, so the locomotive rests at the end of
		// its run before restartAnim resets it.
		FTimer tTimer = FTimer.createTimer(time + Random.Range(30f,120f));
		tTimer.addEventListener("e_timer_complete", onCompleteTimer);
	}//end of restartAnim()..
	
	void onCompleteTimer(CustomEvent e){
		restartAnim();
	}
}
