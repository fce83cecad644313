/*
 * Central switch that pauses and resumes gameplay for trigger windows, frontend switches, the
 * level menu, zoom-out, game over, game won and button hover. Each entry point first returns if
 * pernamentPause is set. It then writes the shared GameGlobalVariables flags, stops firing, hides
 * the grid cursor and quiets the player. Most entry points finish in dispatchEventAndSetPause,
 * which raises a pause event and the external timer pause only when the state really changes. The
 * same method tracks total paused time, so getTimeStamp returns a clock that does not advance
 * while paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContextPausingManager : FMonoBehaviour
{
	public const string PAUSE_EVENT = "pause_event";

	private GridControl _gridControl;
	private PlayerAnimationControl _playerAnimationControl;
	private BulletMaker _bulletMaker;

	/// <summary>
	/// Last pause state passed through dispatchEventAndSetPause. pauseOnGameWon and
	/// pauseOnOverButton do not update it.
	/// </summary>
	public bool isPause;
	
	/// <summary>
	/// While true, every public pause method returns at once without changing anything.
	/// </summary>
	public bool pernamentPause;

	/// <summary>
	/// Time.time at the moment of the most recent pause.
	/// </summary>
	private float _cachedTimeStampOnLastPause;
	/// <summary>
	/// Running total of seconds spent paused, summed over all completed pauses.
	/// </summary>
	private float _timeElapsedOnResumeSinceLastPause;

	#region singleton

	private static ContextPausingManager _meInstance;

	/// <summary>
	/// Returns null if the main game object cannot be found yet, and retries the lookup on the next
	/// call.
	/// </summary>
	public static ContextPausingManager getInstance()
	{
		if (_meInstance == null)
		{ 
			GameObject lMainGameObject = Main.GetMainGameObject();
			if (lMainGameObject != null)
				_meInstance = lMainGameObject.GetComponent<ContextPausingManager>(); 
		}
		return _meInstance;
	}

	#endregion

	/// <summary>
	/// The three collaborators are fetched once here, so their singletons must already be reachable
	/// when this component wakes.
	/// </summary>
	private void Awake()
	{
		_gridControl = GridControl.getInstance();
		_playerAnimationControl = PlayerAnimationControl.getInstance();
		_bulletMaker = BulletMaker.getInstance();

	}

	/// <summary>
	/// Builds a pause event from the current state without dispatching it. The data is added in the
	/// order isPause, then GAME_OVER.
	/// </summary>
	public PauseEvent GetPauseEvent()
	{
		PauseEvent evt = new PauseEvent(ContextPausingManager.PAUSE_EVENT);
		evt.addData(isPause);
		evt.addData(GameGlobalVariables.GAME_OVER);

		return evt;
    }

    void OnDestroy(){
        _gridControl  = null;
        _playerAnimationControl  = null;
        _bulletMaker  = null;

	}


	public void pauseOnActionOrTriggeredWindow(bool isOn, bool isUsingLift = false) {
		// Leaves early if the trigger window is already in the requested state, so repeated calls
		// do not replay the sound or resend events.
		if (GameGlobalVariables.MenuElements.TRIGGER_WINDOW_IS_ON == isOn || pernamentPause) return;

		// The message sound plays only when the window is being opened.
		if (isOn && !GameGlobalVariables.MenuElements.TRIGGER_WINDOW_IS_ON) SoundControl.getInstance().playSound("msg", false);

		GameGlobalVariables.STOP_THE_GAME = isOn;

		GameGlobalVariables.MAY_PLAY = !isOn;
		
		GameGlobalVariables.MenuElements.TRIGGER_WINDOW_IS_ON = isOn;
		
		_bulletMaker.switchFire(false, false, false, true, true);
		_bulletMaker.turnOffSounds();
		
		_gridControl.tunrOnOffGridCursor(!isOn);
		
		_playerAnimationControl.isRunning = false;
		_playerAnimationControl.isShooting = false;
		
		_playerAnimationControl.playAnimation(AnimationInfo.Player.AnimationState.IDLE_STATE, 1.0f, AnimationInfo.Player.ANIMATION_FADE_SPEED, false, false, false, AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL);
		_playerAnimationControl.stopSounds();

		dispatchEventAndSetPause(isOn, false, isUsingLift);
	}

	/// <summary>
	/// isPause is updated only after the event has gone out, because cacheTimeElapsed compares the
	/// new value against the old isPause.
	/// </summary>
	private void dispatchEventAndSetPause(bool isOn, bool isPauseOnGameOver = false, bool isPauseOnUsingLift = false)
	{
		// Nothing is dispatched and no time is recorded when the state is unchanged.
		if (isPause != isOn)
		{
			PauseEvent evt = new PauseEvent(ContextPausingManager.PAUSE_EVENT);
			evt.addData(isOn);
			evt.setPauseOnGameOver(isPauseOnGameOver);
			evt.setPauseOnUsingLift(isPauseOnUsingLift);

			dispatchEvent(evt);
			cacheTimeElapsed(isOn);

			// Also sends the pause state to the global timer dispatcher, so timers driven by it
			// can stop and start with gameplay.
			FTimer.globalTimerPauseDispatcher.dispatchEvent(new CustomEvent("e_ext_pause", new List<object>() { isOn }));

		}
		
		isPause = isOn;
	}

	/// <summary>
	/// Example: a pause at Time.time 10 stores 10, and a resume at 14 adds 4 to the total. A second
	/// pause from 20 to 23 raises the total to 7.
	/// </summary>
	private void cacheTimeElapsed(bool pIsPaused)
	{
		if(pIsPaused == isPause)
			return;

		if (pIsPaused)
		{
			_cachedTimeStampOnLastPause = Time.time;
		}
		else 
		{
			_timeElapsedOnResumeSinceLastPause += (Time.time - _cachedTimeStampOnLastPause);
		}
	}

	#region Time handling

	/// <summary>
	/// Continuing the example, at Time.time 30 with 7 paused seconds this returns 23.
	/// </summary>
	public float getTimeStamp()
	{
		return Time.time - _timeElapsedOnResumeSinceLastPause;
	}

	#endregion

	public void pauseOnFrontendSwitch(bool isOn) {
		if (pernamentPause) return;
		
		GameGlobalVariables.STOP_THE_GAME = isOn;
		
		GameGlobalVariables.MAY_PLAY = !isOn;
		
		_bulletMaker.switchFire(false, false, false, true, true);
		_bulletMaker.turnOffSounds();
		
		_gridControl.tunrOnOffGridCursor(!isOn);
		
		_playerAnimationControl.isRunning = false;
		_playerAnimationControl.isShooting = false;
		
		_playerAnimationControl.playAnimation(AnimationInfo.Player.AnimationState.IDLE_STATE, 1.0f, AnimationInfo.Player.ANIMATION_FADE_SPEED, false, false, false, AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL);
		_playerAnimationControl.stopSounds();

		dispatchEventAndSetPause(isOn);
	}
	
	/// <summary>
	/// Unlike the other full pauses, this one leaves the player's running and shooting flags and
	/// the current animation as they are.
	/// </summary>
	public void pauseOnLevelMenu(bool isOn) {
		if (pernamentPause) return;

		GameGlobalVariables.STOP_THE_GAME = isOn;
		
		GameGlobalVariables.MAY_PLAY = !isOn;

		_bulletMaker.switchFire(false, false, false, true, true);
		_bulletMaker.turnOffSounds();
		
		_gridControl.tunrOnOffGridCursor(!isOn);

		_playerAnimationControl.stopSounds();

		dispatchEventAndSetPause(isOn);
    }
	
	/// <summary>
	/// Sets ZOOM_IS_ON rather than STOP_THE_GAME, and leaves bullet sounds on.
	/// </summary>
	public void pauseOnZoomOut(bool isOn) {
		if (pernamentPause) return;

		GameGlobalVariables.MenuElements.ZOOM_IS_ON = isOn;

		GameGlobalVariables.MAY_PLAY = !isOn;

		_bulletMaker.switchFire(false, false, false, true, true);

		_gridControl.tunrOnOffGridCursor(!isOn);

		_playerAnimationControl.stopSounds();

		dispatchEventAndSetPause(isOn);
	}

	/// <summary>
	/// Does not call dispatchEventAndSetPause, so no pause event is raised and isPause stays
	/// unchanged. Control passes to the player's end-game sequence instead.
	/// </summary>
	public void pauseOnGameWon(bool isOn)
	{
		if (pernamentPause) return;

		GameGlobalVariables.GAME_OVER = isOn;
		GameGlobalVariables.STOP_THE_GAME = isOn;
		
		GameGlobalVariables.MAY_PLAY = !isOn;
		
		GameGlobalEventDispatcher.Instance.dispatchEvent("playerGameOver");

		_bulletMaker.switchFire(false, false, false, true, true);

		_gridControl.tunrOnOffGridCursor(!isOn);

		_playerAnimationControl.isRunning = false;
		_playerAnimationControl.isShooting = false;

		_playerAnimationControl.stopSounds();

		_playerAnimationControl.handleEndGameSequence();
	}

	public void pauseOnGameOver(bool isOn) {
		if (pernamentPause) return;

		GameGlobalVariables.GAME_OVER = isOn;
		GameGlobalVariables.STOP_THE_GAME = isOn;
		
		GameGlobalVariables.MAY_PLAY = !isOn;

		GameGlobalEventDispatcher.Instance.dispatchEvent("playerGameOver");
		
		_bulletMaker.switchFire(false, false, false, true, true);

		_gridControl.tunrOnOffGridCursor(!isOn);
		
		_playerAnimationControl.isRunning = false;
		_playerAnimationControl.isShooting = false;

		// Starts the dying animation only when entering game over and the player is not already
		// dying, so it does not restart.
		if(isOn && PlayerAnimState.currentAnimState != AnimationInfo.Player.AnimationState.PLAYER_DYING)
			_playerAnimationControl.playAnimation(AnimationInfo.Player.AnimationState.PLAYER_DYING, 1.0f, AnimationInfo.Player.ANIMATION_FADE_SPEED, false, true, true, AnimationInfo.Player.ShootAnimationType.SHOOT_CRYSTAL);
		_playerAnimationControl.stopSounds();
		
		// Marks the dispatched event as a game-over pause.
		dispatchEventAndSetPause(isOn, true);
	}

	/// <summary>
	/// A light pause that only blocks play input and hides the cursor, with no event and no change
	/// to isPause.
	/// </summary>
	public void pauseOnOverButton(bool isOn) {
		if (pernamentPause) return;
		
		GameGlobalVariables.MAY_PLAY = !isOn;
		
		_gridControl.tunrOnOffGridCursor(!isOn);
	}
}
