/*
 * Handles animation events after a shot: onIdle either plays a shoot clip selected by
 * currentAnimGroup before fading to a random idle clip, or goes straight to idle when the group is
 * negative. Hits are ignored while the group's shoot clip is still playing; otherwise a hit clip
 * is shown and a random idle clip is blended back in. Both idle paths reset PlayerAnimIdle's
 * shared timestamp.
 */
using UnityEngine;

public class PlayerAnimShoot : PlayerAnimState {
	public const int AMOUNT_SHOOT_BEAM_ANIMATIONS = 1;
	/// <summary>
	/// Selects the shoot clip variant; it defaults to 0, so onIdle takes the shoot-clip branch
	/// unless a negative value is assigned.
	/// </summary>
	public int currentAnimGroup;

	public PlayerAnimShoot(Animation pPlayerAnim, MainSwitchController pMainSwitchController): base(pPlayerAnim, pMainSwitchController) {
	}

	public override void onIdleTurn(int groupAnimation){
	}
	
	public override void onIdle(){
		if (currentAnimGroup < 0){
			string _currentAnim = _mainSwitchController.getRandomAnim(CURRENT_ANIM_IDLE);
			_playerAnim[_currentAnim].speed = 2;
			_playerAnim.CrossFade(_currentAnim, 0.3f);
			
			currentAnimState = CURRENT_ANIM_IDLE;
			
			PlayerAnimIdle.LAST_TIME_IDLE = Time.time;	
			_playerAnimationControl.setAnimState(currentAnimState);
		}else{
			string _currentAnim = _mainSwitchController.getRandomAnim(CURRENT_ANIM_IDLE);

			// The variant index is CURRENT_ANIM_SHOOT plus the group, so group 0 passes
			// CURRENT_ANIM_SHOOT itself.
			string shootAnim = _mainSwitchController.getSpecificAnim(CURRENT_ANIM_SHOOT, CURRENT_ANIM_SHOOT + currentAnimGroup);
			_playerAnim[shootAnim].speed = 2;

			_playerAnim.CrossFade(shootAnim, AnimationInfo.Player.ANIMATION_FADE_SPEED);
			_playerAnim.CrossFadeQueued(_currentAnim, 0.5f, QueueMode.PlayNow);
			
			currentAnimState = CURRENT_ANIM_IDLE;
			
			PlayerAnimIdle.LAST_TIME_IDLE = Time.time;	
			_playerAnimationControl.setAnimState(currentAnimState);
		}
	}

	public override void onGettingHitByFireball(){
		// Lets the shot finish: while that shoot clip plays, a fireball hit leaves the animation
		// untouched.
		if (currentAnimGroup >= 0 && _playerAnim.IsPlaying(_mainSwitchController.getSpecificAnim(CURRENT_ANIM_SHOOT, currentAnimGroup))){
			return;
		}

		if (currentAnimState == 3){
			return;
		}
		if (currentAnimState == 6){
			return;
		}
		
		string anim = _mainSwitchController.getSpecificAnim(9, 0);
		_playerAnim[anim].speed = 1;
		_playerAnim.CrossFade(anim, AnimationInfo.Player.ANIMATION_FADE_SPEED);
		_playerAnim.CrossFadeQueued(_mainSwitchController.getRandomAnim(CURRENT_ANIM_IDLE), 1, QueueMode.PlayNow);
	}

	public override void onGettingHitByBeam(){
		if (currentAnimGroup >= 0 && _playerAnim.IsPlaying(_mainSwitchController.getSpecificAnim(CURRENT_ANIM_SHOOT, currentAnimGroup))){
			return;
		}

		if (currentAnimState == 3){
			return;
		}
		if (currentAnimState == 6){
			return;
		}
		string anim = _mainSwitchController.getSpecificAnim(CURRENT_ANIM_SHOCKED, 0);
		
		_playerAnim[anim].speed = 1;
		_playerAnim.CrossFade(anim, AnimationInfo.Player.ANIMATION_FADE_SPEED_FOR_TRANSPARENTS);
		_playerAnim.CrossFadeQueued(_mainSwitchController.getRandomAnim(CURRENT_ANIM_IDLE), 1, QueueMode.PlayNow);
	}
}
