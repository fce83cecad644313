/*
 * Handles animation events in the running state: run requests switch to a random run clip only
 * when not already running, idle requests switch to a random idle clip with no wait, and turn
 * requests are ignored. Fireball and beam hits play a hit variant chosen with argument 2, then
 * blend back into the run clip.
 */
using UnityEngine;

public class PlayerAnimRun : PlayerAnimState {
    public PlayerAnimRun(Animation pPlayerAnim, MainSwitchController pMainSwitchController) : base(pPlayerAnim, pMainSwitchController) {
	}
	
	public override void onRun(float speed){
		// Returns when already running, so the speed is applied only on entering the run.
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

	/// <summary>
	/// Empty override: idle turns have no effect while running.
	/// </summary>
	public override void onIdleTurn(int groupAnimation){
	}
	
	public override void onIdle(){
		string _currentAnim = _mainSwitchController.getRandomAnim(CURRENT_ANIM_IDLE);

		_playerAnim[_currentAnim].speed = 1;
		_playerAnim.wrapMode = WrapMode.ClampForever;

		_playerAnim.CrossFade(_currentAnim, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		
		currentAnimState = CURRENT_ANIM_IDLE;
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
		
		string anim = _mainSwitchController.getSpecificAnim(9, 2);
		_playerAnim[anim].speed = 1;
		_playerAnim.CrossFade(anim, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS);
		// Queued with PlayNow, the run clip starts fading back in over one second immediately, so
		// running resumes beneath the hit clip.
		_playerAnim.CrossFadeQueued(_mainSwitchController.getSpecificAnim(CURRENT_ANIM_RUN,CURRENT_ANIM_RUN), 1, QueueMode.PlayNow);
	}
	
	public override void onGettingHitByBeam(){
		if (currentAnimState == 3){
			return;
		}
		if (currentAnimState == 6){
			return;
		}
		string anim = _mainSwitchController.getSpecificAnim(CURRENT_ANIM_SHOCKED, 2);
		
		_playerAnim[anim].speed = 1;
		_playerAnim.CrossFade(anim, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS);
		_playerAnim.CrossFadeQueued(_mainSwitchController.getSpecificAnim(CURRENT_ANIM_RUN,CURRENT_ANIM_RUN), 1, QueueMode.PlayNow);
	}
}
