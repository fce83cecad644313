/*
 * Handles animation events for the idle turn-left state: a run request crossfades to a random run
 * clip at the given speed, an idle request to a random idle clip, and hits play a hit clip, then
 * blend back to the base idle clip. Each run or idle switch stores the clip name in
 * AnimationInfo.Player and hands the state code to the animation control.
 */
using UnityEngine;

public class PlayerAnimIdleTurnLeft : PlayerAnimState {
    public PlayerAnimIdleTurnLeft(Animation pPlayerAnim, MainSwitchController pMainSwitchController) : base(pPlayerAnim, pMainSwitchController) {
	}
	public static float LAST_TIME_IDLE = 0;
	
	public override void onRun(float speed){
		// Keeps a run already in progress from restarting with a new random clip; the speed
		// argument only takes effect on the first call.
		if (currentAnimState == CURRENT_ANIM_RUN){
			return;
		}
		string _currentAnim = _mainSwitchController.getRandomAnim(CURRENT_ANIM_RUN);
		_playerAnim[_currentAnim].speed = speed;
		_playerAnim.CrossFade(_currentAnim, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		
		currentAnimState = CURRENT_ANIM_RUN;
        AnimationInfo.Player.RUN = _currentAnim;
		_playerAnimationControl.setAnimState(currentAnimState);
	}
	
	public override void onIdle(){
		// Nothing limits how often this runs: every call picks a new random idle clip.
		string _currentAnim = _mainSwitchController.getRandomAnim(CURRENT_ANIM_IDLE);
		currentAnimState = CURRENT_ANIM_IDLE;
		
		_playerAnim[_currentAnim].speed = 1;
		_playerAnim.wrapMode = WrapMode.ClampForever;

		_playerAnim.CrossFade(_currentAnim, AnimationInfo.Player.ANIMATION_FADE_SPEED);
        AnimationInfo.Player.IDLE = _currentAnim;
		_playerAnimationControl.setAnimState(currentAnimState);
	}
	
	public override void onGettingHitByFireball(){
		if (currentAnimState == 3){
			return;
		}
		if (currentAnimState == 6){
			return;
		}
		
		string anim = _mainSwitchController.getSpecificAnim(9, 0);
		_playerAnim[anim].speed = 1;
		_playerAnim.CrossFade(anim, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS);
		_playerAnim.CrossFadeQueued(_mainSwitchController.getSpecificAnim(CURRENT_ANIM_IDLE, 0), 1, QueueMode.PlayNow);
	}
	
	public override void onGettingHitByBeam(){
		if (currentAnimState == 3){
			return;
		}
		if (currentAnimState == 6){
			return;
		}
		string anim = _mainSwitchController.getSpecificAnim(CURRENT_ANIM_SHOCKED, 0);
		
		_playerAnim[anim].speed = 1;
		_playerAnim.CrossFade(anim, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS);
		_playerAnim.CrossFadeQueued(_mainSwitchController.getSpecificAnim(CURRENT_ANIM_IDLE, 0), 1, QueueMode.PlayNow);
	}
}
