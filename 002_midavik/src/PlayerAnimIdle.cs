/*
 * Drives the player's Unity Animation while in the idle state: run, idle and hit events each pick
 * a clip from the switch controller, crossfade to it and pass the new state code to the animation
 * control. Idle requests are held back by the length of the last chosen idle clip, measured from a
 * static timestamp that the put-mine and shoot states also reset.
 */
using UnityEngine;

public class PlayerAnimIdle : PlayerAnimState {
    public PlayerAnimIdle(Animation pPlayerAnim, MainSwitchController pMainSwitchController) : base(pPlayerAnim, pMainSwitchController) {
	}
	/// <summary>
	/// Shared by every instance, so a write from another state restarts the waiting window checked
	/// in onIdle.
	/// </summary>
	public static float LAST_TIME_IDLE = 0;

	private float _timeToNextAnim;

	/// <summary>
	/// Returns at once when already running, so repeated calls with a new speed neither pick
	/// another random run clip nor change the playing clip's speed.
	/// </summary>
	public override void onRun(float speed) {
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
		// Skips until the previous idle clip has had time to finish; e.g. with LAST_TIME_IDLE 10
		// and a 3-second clip, calls before time 13 do nothing. _timeToNextAnim starts at 0, so
		// the first call passes once Time.time reaches LAST_TIME_IDLE.
		if (_timeToNextAnim + LAST_TIME_IDLE > Time.time){
			return;
		}

		LAST_TIME_IDLE = Time.time;

		string _currentAnim = _mainSwitchController.getRandomAnim(CURRENT_ANIM_IDLE);
		currentAnimState = CURRENT_ANIM_IDLE;
		
		_playerAnim[_currentAnim].speed = 1;
		// ClampForever holds a finished clip on its last frame, so the pose stays until the next
		// idle pick instead of looping.
		_playerAnim.wrapMode = WrapMode.ClampForever;

		_playerAnim.CrossFade(_currentAnim, AnimationInfo.Player.ANIMATION_FADE_SPEED);
        AnimationInfo.Player.IDLE = _currentAnim;
		_timeToNextAnim = _playerAnim[_currentAnim].length;
		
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
		// PlayNow starts the queued idle copy immediately with a one-second fade, blending the
		// player back out of the hit clip.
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
