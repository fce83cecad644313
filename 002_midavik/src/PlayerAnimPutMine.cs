/*
 * Handles animation events while the player is placing a mine: turn and drop-mine requests are
 * ignored, and an idle request plays the second put-mine clip at double speed before idle. Hits
 * show a hit clip, then blend back into the first put-mine clip rather than idle.
 */
using UnityEngine;

public class PlayerAnimPutMine : PlayerAnimState {
    public PlayerAnimPutMine(Animation pPlayerAnim, MainSwitchController pMainSwitchController) : base(pPlayerAnim, pMainSwitchController) {
	}
	
	/// <summary>
	/// Reports ready unconditionally, so any caller that checks it may start the next animation
	/// during the placement.
	/// </summary>
	public override bool isReadyToPlayNextAnim(){
		return true;
	}
	
	public override void onIdleTurn(int groupAnimation){
	}

	public override void onDropMine(){
	}
	
	public override void onGettingHitByFireball(){
		if (currentAnimState == 3){
			return;
		}
		if (currentAnimState == 6){
			return;
		}
		
		string anim = _mainSwitchController.getSpecificAnim(9, CURRENT_ANIM_PUT_MINE_1);
		_playerAnim[anim].speed = 1;
		_playerAnim.CrossFade(anim, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		_playerAnim.CrossFadeQueued(_mainSwitchController.getSpecificAnim(CURRENT_ANIM_PUT_MINE,CURRENT_ANIM_PUT_MINE_1), 1, QueueMode.PlayNow);
	}
	
	public override void onGettingHitByBeam(){
		if (currentAnimState == 3){
			return;
		}
		if (currentAnimState == 6){
			return;
		}
		string anim = _mainSwitchController.getSpecificAnim(CURRENT_ANIM_SHOCKED, CURRENT_ANIM_PUT_MINE_1);
		
		_playerAnim[anim].speed = 1;
		_playerAnim.CrossFade(anim, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS);
		_playerAnim.CrossFadeQueued(_mainSwitchController.getSpecificAnim(CURRENT_ANIM_PUT_MINE,CURRENT_ANIM_PUT_MINE_1), 1, QueueMode.PlayNow);
	}



	public override void onIdle(){
		string _currentAnim = _mainSwitchController.getRandomAnim(CURRENT_ANIM_IDLE);		
		string _putMineAnim = _mainSwitchController.getSpecificAnim(CURRENT_ANIM_PUT_MINE, CURRENT_ANIM_PUT_MINE_2);
		
		_playerAnim[_putMineAnim].speed = 2;
		_playerAnim.CrossFade(_putMineAnim, 0.2f);
		// The idle clip is queued with PlayNow, so it begins blending in over 0.4 s right away
		// instead of waiting for the put-mine clip to end.
		_playerAnim.CrossFadeQueued(_currentAnim, 0.4f, QueueMode.PlayNow);
		
		currentAnimState = CURRENT_ANIM_IDLE;

		// Resets PlayerAnimIdle's shared timestamp so its onIdle wait counts from this moment.
		PlayerAnimIdle.LAST_TIME_IDLE = Time.time;	
		_playerAnimationControl.setAnimState(currentAnimState);
	}
}
