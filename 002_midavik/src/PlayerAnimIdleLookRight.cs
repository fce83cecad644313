/*
 * Handles animation events for the look-right idle state: idle requests switch to a random idle
 * clip on every call, and fireball or beam hits play a hit clip, then fade back to the base idle
 * clip. The idle path stores the clip name in AnimationInfo.Player and hands the state code to the
 * animation control.
 */
using UnityEngine;

public class PlayerAnimIdleLookRight : PlayerAnimState {
    public PlayerAnimIdleLookRight(Animation pPlayerAnim, MainSwitchController pMainSwitchController): base(pPlayerAnim, pMainSwitchController) {
	}
	public static float LAST_TIME_IDLE = 0;
	
	
	public override void onIdle(){
		// Unlike PlayerAnimIdle.onIdle, nothing limits how often this runs, so every call may
		// switch to another random idle clip.
		string _currentAnim = _mainSwitchController.getRandomAnim(CURRENT_ANIM_IDLE);
		currentAnimState = CURRENT_ANIM_IDLE;
		
		_playerAnim[_currentAnim].speed = 1;
		_playerAnim.wrapMode = WrapMode.ClampForever;

		_playerAnim.CrossFade(_currentAnim, AnimationInfo.Player.ANIMATION_FADE_SPEED);
        AnimationInfo.Player.IDLE = _currentAnim;
		_playerAnimationControl.setAnimState(currentAnimState);
	}
	
	public override void onGettingHitByFireball(){
		// In state codes 3 and 6 a hit changes nothing.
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
