/*
 * Plays one music clip on its own GameObject as a scheduled action, replaying it a set number of
 * times before ending. Clip length comes from a fixed name table, and a one-shot FTimer started in
 * perform reports each end of play to handleAudioComplete. Every volume write goes through the
 * volume property, which applies the global music multiplier, while global events mute, unmute and
 * rescale it. pause and resume fade toward zero or back to _initVolume using the _pause update
 * timer, and destroy removes the object and its timers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Random = UnityEngine.Random;

public class StreamSoundAction : IActionForSheduler {

	#region constants

	private const float _MUSIC_VOLUME_FACTOR = 1f;
	private const float _VOLUME_DEFAULT = 0.25f;
    /// <summary>
    /// getVolumeStep moves volume by deltaTime / 3.5 per frame, so a full fade from 0.25 takes
    /// about 0.875 s at any frame rate.
    /// </summary>
    private const float _FADE_OUT_INVERT_SPEED = 3.5f;

	#endregion

	#region public fields

	public static string REPEAT_LIMIT_EVENT = "repeat_limit_event";
	public static float VOLUME_INCREASED = .3f;
	public static float VOLUME_DEFAULT = _VOLUME_DEFAULT;

	#endregion

	#region private fields

	private GameObject _audioGameObject;
	private int _replyCounter;
	private bool _isReady;
	private float _volume;
	private float _initVolume;
	private bool _destroyOnComplete;
	private FTimer _completeTimer = null;
	private FTimer _fadeTimer = null;
	private FTimer _pause;
	private bool isPause;
	private string _myAudioName = string.Empty;
    private bool _shouldBeDestoryedAfterBeingFadedOut;
	private WWW _wwwStream;
	private FTimer _streamTimer;
    private float _volumeMultiplier = 1f;

    public bool fadeOutEnabled = true;

	#endregion

	#region private static fields

	/// <summary>
	/// Track lengths in seconds, keyed by file name including extension. getLength returns 60 for
	/// names not listed here.
	/// </summary>
	private static Dictionary<string, float> _lengthOfSounds = new Dictionary<string, float> {
			{ "Ingame01-Human.ogg", 123 },
			{ "Ingame02-Search.ogg", 110 },
			{ "Ingame03-Charge.ogg", 85 },
			{ "Ingame04-Change.ogg", 94 },
			{ "Ingame05-Lost.ogg", 67 },
			{ "Ingame06-Hope.ogg", 69 },
			{ "Ingame07-Dawn.ogg", 85 },
			{ "Music-LPFallout.ogg", 63 },
			{ "Music-LPFuel2.ogg", 81 },
			{ "Music-LPWideFields.ogg", 69 },
			{ "MusicGuilty-Loop1.ogg", 96 },
			{ "MusicGuilty-Loop2.ogg", 97 },
			{ "MusicMasq-Loop1.ogg", 94 },
			{ "MusicUntil-Loop1.ogg", 113 },
			{ "MusicWastelands-Loop1.ogg", 127 },
			{ "MusicWastelands-Loop2.ogg", 113 },
			{ "Music-InGame-Susp.1.ogg", 20 },
			{ "MusicMasq-Loop2.ogg", 24 },
			{ "MusicRebell-Loop1.ogg", 23 },
			{ "MusicRebell-Loop2.ogg", 19 },
			{ "Musicrebell-Loop3.ogg", 8 },
			{ "MusicRebell-Loop4.ogg", 8},
			{ "MusicWastelands-Loop3.ogg", 6},
		};

	#endregion
	
	public StreamSoundAction(string pPathToAudio, string pAudioName, int replySoundCounter = 1, 
		float pDelayBefore = -1, bool pDestroyOnComplete = true, float pVolume = _VOLUME_DEFAULT, bool pShouldBeDestroyedOnPause = false) {
        // This flag also makes the action start silent, and destroy itself after a pause fade or
        // after stop().
        _shouldBeDestoryedAfterBeingFadedOut = pShouldBeDestroyedOnPause;

		_myAudioName = pAudioName;

		_destroyOnComplete = pDestroyOnComplete;
		_delayBeforeNextAction = pDelayBefore;
		repeatUntilReady = false;
		
		var source = new GameObject("_audioSoundAction");
		var audioSource = source.AddComponent<AudioSource>();

		// Keeps the global AudioListener volume from scaling this source, so loudness is set
		// through the volume property.
		audioSource.ignoreListenerVolume = true;
		
		_replyCounter = replySoundCounter;

		var extensionXToRemove = (".ogg").ToCharArray();

		// TrimEnd drops trailing '.', 'o' and 'g' characters, so "Ingame01-Human.ogg" becomes
		// "Ingame01-Human" for Resources.Load and the volume lookup.
		pPathToAudio = pPathToAudio.TrimEnd(extensionXToRemove);
		string trimName = pAudioName.TrimEnd(extensionXToRemove);


		float volume = StreamSoundController.getVolumeFactorForMusic(trimName);
		
		AudioClip clip = Resources.Load(pPathToAudio) as AudioClip;

	    if (Facade.InstanceFacade != null) {
	        _volumeMultiplier = Facade.InstanceFacade.data.MusicVolume; 
	    }

		_audioGameObject = source.gameObject;

		audioSource.clip = clip;

		_initVolume = volume;
		
		this.volume = volume;


		GameGlobalEventDispatcher.Instance.addEventListener("music_switch_event", handleExternallMute);
		GameGlobalEventDispatcher.Instance.addEventListener("musicVolumeWasChanged", OnMusicVolumeChange);
		
		// Replays the mute event through the same handler so that a source created while music is
		// off starts at volume 0.
		if (!GameGlobalVariables.Sounds.MUSIC_IS_ON) {
			CustomEvent customEvent = new CustomEvent("music_switch_event");
			customEvent.addData(false);
			handleExternallMute(customEvent);
		}

        if (pShouldBeDestroyedOnPause) {
            this.volume = 0;
        }
	}

	private void handleExternallMute(CustomEvent e) {
		if (isPause) {
			return;
		}

		if (_audioGameObject == null) {
			GameGlobalEventDispatcher.Instance.removeEventListener("music_switch_event", handleExternallMute);
			return;
		}

		// A true payload restores _initVolume and false silences the source. Events arriving while
		// paused are ignored so they do not undo the pause fade.
		bool muteIsOn = (bool)e.getDataAt(0);

		if (muteIsOn) {
			volume = _initVolume;
		}
		else {
			volume = 0;
		}
	}

    private void OnMusicVolumeChange(CustomEvent customEvent) {
        _volumeMultiplier = (float) customEvent.getDataAt(0);
        // Reassigning the stored level reapplies it with the new multiplier. For example, 0.25
        // under a multiplier of 0.8 plays at 0.2.
        volume = _volume;
    }

	public override void destroy() {

		if (_audioGameObject != null) {
			UnityEngine.Object.Destroy(_audioGameObject);
		}

		// The complete, fade and pause timers are each released here.
		if (_completeTimer != null && _completeTimer.gameObject != null) {
			FTimer.destroyTimer(ref _completeTimer);
		}

		if (_fadeTimer != null && _fadeTimer.gameObject != null) {
			FTimer.destroyTimer(ref _fadeTimer);
		}

		if (_pause != null && _pause.gameObject != null) {
			FTimer.destroyTimer(ref _pause);
		}

	}

	public override void pause() {
		isPause = true;

		if (_completeTimer != null) {
			_completeTimer.pause();
		}
		
		if (_pause != null) {
			FTimer.destroyTimer(ref _pause);
		}
		
		// The fade-out runs as a per-frame update timer. Any earlier pause or resume fade is
		// destroyed first so only one timer drives the volume.
		_pause = FTimer.createUpdateTimer(handlePauseComplete);
	}

	private void handlePauseComplete() {
		if (_audioGameObject == null) {
			destroy();
			return;
		}

		// Each frame steps the volume down by getVolumeStep, clamped to [0, _initVolume]. The clip
		// is only paused once volume reaches 0.
		volume = Mathf.Clamp(volume - getVolumeStep(), 0.0f, _initVolume);

		if (volume > 0) {
			return;
		}

		_audioGameObject.audio.Pause();

		volume = 0;
		
		if (_shouldBeDestoryedAfterBeingFadedOut) {
			destroy();
		}

		FTimer.destroyTimer(ref _pause);
	}

	public override void resume() {
		isPause = false;

		if (_completeTimer != null) {
			_completeTimer.resume();
		}
		
		if (_pause != null) {
			FTimer.destroyTimer(ref _pause);
		}
		
		// Playback restarts at once at the current, possibly zero, volume, and
		// handleResumeComplete raises it each frame.
		_pause = FTimer.createUpdateTimer(handleResumeComplete);

		_audioGameObject.audio.Play();
	}

	private void handleResumeComplete() {
		if (!GameGlobalVariables.Sounds.MUSIC_IS_ON) {
			return;
		}
		if (_audioGameObject == null || _audioGameObject.audio == null) {
			return;
		}

		volume = Mathf.Clamp(volume + getVolumeStep(), 0.0f, _initVolume);
		if (volume >= _initVolume) {
			FTimer.destroyTimer(ref _pause);
			_pause = null;
		}
	}

	private float getVolumeStep() {
		return Time.deltaTime / _FADE_OUT_INVERT_SPEED;
	}

	public override void perform() {
		
		if (_audioGameObject != null && _audioGameObject.audio.clip != null) {
			// Re-reads the target level from the clip name, then starts from silence so that
			// resume() fades in to it.
			_initVolume = StreamSoundController.getVolumeFactorForMusic(_audioGameObject.audio.clip.name);
		}
		volume = 0.0f;
		
		// Any completion or fade timer from an earlier play is destroyed so that only this play's
		// timer can call handleAudioComplete.
		if (_completeTimer) {
			FTimer.destroyTimer(ref _completeTimer);
		}

		if (_fadeTimer) {
			FTimer.destroyTimer(ref _fadeTimer);
		}

		if (_audioGameObject == null) {
			return;
		}
		
		if (_initVolume != volume) {
			resume();
		}

		// Looping is off because repeats are counted by handleAudioComplete. Stop then Play
		// restarts the clip from its beginning.
		_audioGameObject.audio.loop = false;
		_audioGameObject.audio.Stop();

		_audioGameObject.audio.priority = 0;

		_audioGameObject.audio.Play();

		float length = getLength(_myAudioName);
		if (length != 0) {
			// The Pointer wraps a getter and setter for _completeTimer, so the timer can clear
			// this field when it completes or returns to the pool.
			Pointer<FTimer> timerRef = new Pointer<FTimer>(() => _completeTimer, x => _completeTimer = x);
			_completeTimer = FTimer.createTimer(length, timerRef);
			_completeTimer.addEventListener(FTimer.TIMER_COMPLETE, handleAudioComplete);
		}
		else {
			handleAudioComplete(null);
		}
	}
	
	private float getLength(string pAudioName) {
		if (!_lengthOfSounds.ContainsKey(pAudioName)) {
			return 60;
		}

		return _lengthOfSounds[pAudioName];
	}

	public void stop(float fadeOutTime = -1) {

		if (_completeTimer) {
			FTimer.destroyTimer(ref _completeTimer);
		}

		if (_fadeTimer) {
			FTimer.destroyTimer(ref _fadeTimer);
		}

		// A positive fadeOutTime fades the volume down by getVolumeStep each frame. Otherwise
		// playback stops immediately.
		if (fadeOutTime > 0) {
			if (_fadeTimer != null) {
				FTimer.destroyTimer(ref _fadeTimer);
			}
			_fadeTimer = FTimer.createUpdateTimer(handleFadeOut);
		}
		else {
			_audioGameObject.audio.Stop();
		}
	}

	private void handleFadeOut() {
		if (_audioGameObject == null || !GameGlobalVariables.Sounds.MUSIC_IS_ON) {
			FTimer.destroyTimer(ref _fadeTimer);

			_fadeTimer = null;
			return;
		}

		volume = Mathf.Clamp(volume - getVolumeStep(), 0.0f, _initVolume);

		if (volume <= 0) {
			FTimer.destroyTimer(ref _fadeTimer);

			_fadeTimer = null;

			return;
		}
	}

	private void handleFadeIn(CustomEvent e) {
		if (_audioGameObject == null || !GameGlobalVariables.Sounds.MUSIC_IS_ON) {
			FTimer.destroyTimer(ref _fadeTimer);

			_fadeTimer = null;
			return;
		}

		volume = Mathf.Clamp(volume + getVolumeStep(), 0.0f, _initVolume);
		if (volume >= _initVolume) {
			FTimer.destroyTimer(ref _fadeTimer);
		}
	}
	
	public override bool performCheckReady() {
		volume = 0.0f;
		perform();

		return false;
	}
	
	
	private void handleAudioComplete(CustomEvent e) {

		// The counter is pre-decremented. A replySoundCounter of 3 plays the clip three times,
		// calling perform after the first and second ends and finishing after the third.
		if ((--_replyCounter) > 0) {
			perform();
			return;
		}
		
		// After the last play, a positive delay waits on a fresh timer before onEndAction. A zero
		// or negative delay ends the action at once.
		if (_delayBeforeNextAction <= 0.0f) {
			onEndAction();
		} else {
			FTimer timer = FTimer.createTimer(_delayBeforeNextAction, null);
			timer.addEventListener(FTimer.TIMER_COMPLETE, handleTimerComplete);
		}
	}
	
	public override void stop() {
		// ACTION_END goes out first. The drop to volume 0 and the optional destroy follow 1.5 s
		// later in handleStop.
		dispatchEvent(ACTION_END);

		if (_completeTimer != null) {
			FTimer.destroyTimer(ref _completeTimer);
		}
		
		if (_pause != null) {
			FTimer.destroyTimer(ref _pause);
		}

		FTimer timer = FTimer.createTimer(1.5f, null);
		timer.addEventListener(FTimer.TIMER_COMPLETE, handleStop);
	}

	private void handleStopRepeating(CustomEvent e) {
		if (_audioGameObject != null) {
			volume = Mathf.Clamp(volume - getVolumeStep(), 0f, _initVolume);
		}
	}

	private void handleStop(CustomEvent e) {

		volume = 0;
		
		if (_shouldBeDestoryedAfterBeingFadedOut) {
			destroy();
		}
	}
	
	private void onEndAction() {
		
		// With _destroyOnComplete set, the GameObject is destroyed and no REPEAT_LIMIT_EVENT is
		// sent. Otherwise that event carries this action as its data.
		if (_destroyOnComplete) {
			UnityEngine.Object.Destroy(_audioGameObject);
		} else if (_replyCounter <= 0) {
			CustomEvent repeateLimitEvent = new CustomEvent(REPEAT_LIMIT_EVENT);
			repeateLimitEvent.addData(this);
			dispatchEvent(repeateLimitEvent);
		}
		
		dispatchEvent(ACTION_END);
	}
	
	private void handleTimerComplete(CustomEvent e) {
		onEndAction();
	}

	/// <summary>
	/// All volume changes pass through here, so the stored level stays unscaled while the
	/// AudioSource receives it multiplied by _volumeMultiplier.
	/// </summary>
	private float volume {
		get {
			return _volume;
		}
		set {
			_volume = value;

			if (_audioGameObject) {
				_audioGameObject.audio.volume = _volume * _volumeMultiplier;
			}
		}
	}
}
