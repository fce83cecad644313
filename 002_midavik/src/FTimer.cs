/*
 * Pooled timer components. createTimer hands out a GameObject-backed FTimer that fires
 * TIMER_COMPLETE once after a delay or TIMER_REPEAT_FUNC every interval. createUpdateTimer runs a
 * callback in LateUpdate each frame, and createNextFrameTimer runs one callback after two
 * end-of-frame waits. Finished timers go back to a shared static FPool through hideToPooler, so a
 * caller should drop an FTimer after completion or destroyTimer. Pause and resume stop and restart
 * the named coroutines, and can be driven directly, by an event on a chosen dispatcher, or by the
 * static global pause dispatcher.
 */
using UnityEngine;
using System.Collections;
using System;

public class FTimer : FMonoBehaviour {
	
	#region public fields

	public const string TIMER_COMPLETE = "e_timer_complete";
	public const string TIMER_REPEAT_FUNC = "e_timer_repeat_func";
	public const string ON_EXTERNAL_DESTROY = "e_ext_destroy";
	public const string ON_EXTERNAL_PAUSE = "e_ext_pause";

	public CustomEvent customData;

	#endregion

	private Pointer<FTimer> _reference;
	
	private float _timeStampOnBegin = 0;
	
	private float _pSeconds;
	private float _destroyTime;

	private float _lifeTime = 0;
	
	/// <summary>
	/// Seconds already run before the latest pause. waitAndDestroy subtracts this from _pSeconds,
	/// so a resumed one-shot timer only waits for the remainder.
	/// </summary>
	private float _timeElapsedSinceBeginUntilPause = 0;

	private CustomEvent _eventOnComplete;
	
	private bool _isReapet;
	
	/// <summary>
	/// True for per-frame callback timers. LateUpdate only runs _actionOnTimer when this is set,
	/// and resume skips restarting coroutines for them.
	/// </summary>
	private bool _isUpdateTimer;
	
	private ActionOnTimer _actionOnTimer;
	
	private float _initTime;
	
	private EventDispatcher _eventPauseDispatcher;
	private EventDispatcher _eventDestroyDispatcher;
	
	private bool _globalPauseListenerAttached;

    public bool _FDebug_isInPooler;

	#region static fields

	private static EventDispatcher _globalTimerPauseDispatcher = new EventDispatcher();
	private static FPool<FTimer> _timerPooler;

	#endregion

	#region static properties

	public static EventDispatcher globalTimerPauseDispatcher { get { return _globalTimerPauseDispatcher; } }

	#endregion

	private bool _isPause;

	public delegate void ActionOnTimer();

	private FTimer() {
	}

	private void Awake() {
		_initTime = Time.time;
	}

	public static bool containTimer(FTimer pTimer) {
		if (pTimer == null) {
			return false;
		}

		return _timerPooler.contain(pTimer);
	}

	public static void resetPooler() {
		// Builds a new pool with createTimerInPoolerWhenItsEmpty as the factory, hideTimer as the
		// second callback and 50 as the third argument.
		_timerPooler = new FPool<FTimer>(createTimerInPoolerWhenItsEmpty, hideTimer, 50);
	}

	private static FTimer createTimerInPoolerWhenItsEmpty() {
		int pRandNumber = UnityEngine.Random.Range(0, 10000);
		return new GameObject("_fTimer_" + pRandNumber).AddComponent<FTimer>();
	}

	/// <summary>
	/// Puts a timer into an idle state for reuse. Disabling the component stops LateUpdate
	/// callbacks, and stopping coroutines and detaching listeners keeps events meant for an earlier
	/// owner from reaching the next one.
	/// </summary>
	private static void hideTimer(FTimer pTimer) {
		if (pTimer._reference != null) {
			pTimer._reference.Value = null;
		}
		pTimer._reference = null;

		pTimer.removeEventListeners();
		pTimer._FDebug_isInPooler = true;
        pTimer.enabled = false;
        pTimer.stopCoroutines();

        pTimer.detachPauseListener();
        pTimer.detachDestroyListener();
    }

	private void detachPauseListener() {
		if (_eventPauseDispatcher != null) {
			_eventPauseDispatcher.removeEventListener(ON_EXTERNAL_PAUSE, onExternalPause);
		}

		_eventPauseDispatcher = null;
	}

	private void detachDestroyListener() {
		if (_eventDestroyDispatcher != null) {
			_eventDestroyDispatcher.removeEventListener(ON_EXTERNAL_DESTROY, onExternalDestroy);
		}

		_eventDestroyDispatcher = null;
	}

	private void onExternalDestroy(CustomEvent e) {
		hideToPooler(this);
	}

	public float getInitTime() {
		return _initTime;
	}

	/// <summary>
	/// Every start zeroes the lifetime and the pause carry-over, so a reused pooled timer inherits
	/// no timing from its previous use.
	/// </summary>
	private void initTimer(float pSeconds, bool pIsReapetPurpose = false, float pDestroyAfterSeconds = -1) {
        try {
            enabled = true;
        } catch {}
		
		_isPause = false;

		_destroyTime = pDestroyAfterSeconds;

		_isReapet = pIsReapetPurpose;
		_pSeconds = pSeconds;

		_lifeTime = 0;

		_timeStampOnBegin = Time.time;
		_timeElapsedSinceBeginUntilPause = 0;

		if (!_isReapet) {
			// Coroutines are started by name string, which is what lets pause, resume and
			// stopCoroutines stop them with StopCoroutine(string).
			StartCoroutine("waitAndDestroy");
		} else {
			StartCoroutine("waitAndRepeat");
		}
	}

	public void stopCoroutines() {
		_isUpdateTimer = false;
		StopCoroutine("waitAndDestroy");
		StopCoroutine("waitAndRepeat");
	}

	public void pause() {
		if (_isPause) {
			return;
		}

		// This accumulates rather than assigns, so repeated pauses add up. For example, a 5 s
		// one-shot paused at 2 s, resumed, then paused 1 s later has 3 s stored and waits 2 s
		// after the next resume.
		_timeElapsedSinceBeginUntilPause += Time.time - _timeStampOnBegin;
		_isPause = true;

		StopCoroutine("waitAndDestroy");
		StopCoroutine("waitAndRepeat");
	}

	public void resume() {
		if (!_isPause) {
			return;
		}

		_timeStampOnBegin = Time.time;
		_isPause = false;

		if (_isUpdateTimer) {
			return;
		}
		
		if (!_isReapet) {
			StartCoroutine("waitAndDestroy");
		} else {
			StartCoroutine("waitAndRepeat");
		}
	}
	
	private IEnumerator waitAndRepeat() {

		while (true) {
			// Each cycle waits the full interval, so a pause inside a cycle restarts that cycle
			// from zero on resume.
			yield return new WaitForSeconds(_pSeconds);

			_lifeTime += _pSeconds;

			// A positive pDestroyAfterSeconds ends the repeat. With interval 2 and destroy time 5,
			// TIMER_REPEAT_FUNC fires at 2 s and 4 s, and the timer completes at 6 s when
			// _lifeTime reaches 6. Zero or negative values repeat until stopped.
			if (_destroyTime > 0 && _lifeTime >= _destroyTime) {
				if (_reference != null) {
					_reference.Value = null;
				}
				_reference = null;

				if (_eventOnComplete == null) {
					dispatchEvent(TIMER_COMPLETE);
				} else {
					dispatchEvent(_eventOnComplete);
				}

				hideToPooler(this);
				
				break;
			}

			dispatchEvent(TIMER_REPEAT_FUNC);
		}
	}
	private IEnumerator waitAndDestroy() {
		yield return new WaitForSeconds(_pSeconds - _timeElapsedSinceBeginUntilPause);

		// This runs before the dispatch, so completion handlers already find the Pointer's Value
		// null.
		if (_reference != null) {
			_reference.Value = null;
		}
		_reference = null;

		if (_eventOnComplete == null) {
			dispatchEvent(TIMER_COMPLETE);
		} else {
			dispatchEvent(_eventOnComplete);
		}

		hideToPooler(this);
	}

	private static void hideToPooler(FTimer pTimer) {
		pTimer.removeGlobalPauseListener();

		_timerPooler.addElement(pTimer);
	}

	public static FTimer createTimer(float pSeconds, Pointer<FTimer> pRefToVariable = null, bool isReapetFuncPurpose = false, 
		float pDestroyAfterSeconds = -1, CustomEvent pEventOnComplete = null, bool pAttachPauseListener = false) {

		if (_timerPooler == null) {
			resetPooler();
		}
		
		FTimer t = _timerPooler.getElement();
		
		while (t == null) {
			t = _timerPooler.getElement();
		}

		if (pRefToVariable != null) {
			t._reference = pRefToVariable;
		}

		t._FDebug_isInPooler = false;
		t._eventOnComplete = pEventOnComplete;
		t._actionOnTimer = null;
		t._isUpdateTimer = false;
		
		t.initTimer(pSeconds, isReapetFuncPurpose, pDestroyAfterSeconds);
		
		if (pAttachPauseListener) {
			t.initGlobalPauseListener();
		}

		return t;
	}

	public void initPauseListener(EventDispatcher pEventDispatcher) {
		if (_eventPauseDispatcher != null) {
			Debug.Log("Warning: You are trying to override pause dispatcher");
			_eventPauseDispatcher.removeEventListener(ON_EXTERNAL_PAUSE, onExternalPause);
		}

		_eventPauseDispatcher = pEventDispatcher;
		pEventDispatcher.addEventListener(ON_EXTERNAL_PAUSE, onExternalPause);
	}

	public void initGlobalPauseListener() {
	
		// This only logs. The global listener is still attached, so both dispatchers can then
		// pause this timer.
		if (_eventPauseDispatcher != null) {
			Debug.LogError("This timer already has local dispatcher");
		}

		_globalPauseListenerAttached = true;
		_globalTimerPauseDispatcher.addEventListener(ON_EXTERNAL_PAUSE, onExternalPause);
	}

	public void removeGlobalPauseListener() {
		if (!_globalPauseListenerAttached) {

			return;
		}
		
		_globalTimerPauseDispatcher.removeEventListener(ON_EXTERNAL_PAUSE, onExternalPause);

		_globalPauseListenerAttached = false;
	}

	public void initDestroyListener(EventDispatcher pEventDispatcher) {
		if (_eventDestroyDispatcher != null) {
			Debug.Log("Warning: You are trying to override pause dispatcher");
			_eventDestroyDispatcher.removeEventListener(ON_EXTERNAL_DESTROY, onExternalDestroy);
		}
		
		_eventDestroyDispatcher = pEventDispatcher;
		_eventDestroyDispatcher.addEventListener(ON_EXTERNAL_DESTROY, onExternalDestroy);
	}

	private void onExternalPause(CustomEvent e) {
		// Payload slot 0 must be a bool: true pauses and false resumes.
		bool pause = (bool)e.getDataAt(0);
		
		if (pause) {
			this.pause();
		} else {
			this.resume();
		}
	}

	/// <summary>
	/// Takes the variable by ref so the caller's field is nulled as the timer returns to the pool.
	/// </summary>
	public static void destroyTimer(ref FTimer pTimer) {
		if (pTimer == null) {
			return;
		}

		pTimer.stopCoroutines();
	
		pTimer.removeGlobalPauseListener();

		hideToPooler(pTimer);
		pTimer = null;
	}

	public static FTimer createUpdateTimer(ActionOnTimer pActionOnTimer) {

		if (_timerPooler == null) {
			resetPooler();
		}
		
		FTimer t = _timerPooler.getElement();
		
		while (t == null) {
			t = _timerPooler.getElement();
		}
		t._FDebug_isInPooler = false;
		// No coroutine is started here. Enabling the component is what makes LateUpdate run
		// pActionOnTimer each frame until destroyTimer is called.
		t._isUpdateTimer = true;
		t._actionOnTimer = pActionOnTimer;

        t.enabled = true;
		
		t._isPause = false;
		
		return t;
	}
	
	public static void createNextFrameTimer(ActionOnTimer pAction) {
		if (_timerPooler == null) {
			resetPooler();
		}

		FTimer t = null;

		while (t == null) {
			t = _timerPooler.getElement();
		}

		t._actionOnTimer = pAction;
		t._isPause = false;

		// The timer passes itself in so the coroutine can null its action and hand the timer back
		// through destroyTimer when done.
		t.StartCoroutine("performActionOnNextFrame", t);
	}

	private IEnumerator performActionOnNextFrame(FTimer pTimer) {
		
		// The first wait ends at the end of the current frame and the second at the end of the
		// next, so the action runs one frame later.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		if (pTimer._actionOnTimer != null) {
			pTimer._actionOnTimer();
		}

		pTimer._actionOnTimer = null;

		destroyTimer(ref pTimer);
	}

	private void LateUpdate() {
		
		if (!_isUpdateTimer) {
			return;
		}
		
		if (_isPause) {
			return;
		}

		_actionOnTimer();
	}
}
