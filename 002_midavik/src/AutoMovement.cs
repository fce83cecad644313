/*
 * Starts grid movement toward a target object and, when a run condition is given, polls every
 * frame through an update timer until that condition is met, the grid stops or the target is gone.
 * It then fires the stored callback and clears its state. Pause events from ContextPausingManager
 * only suspend the polling, and stop cancels a run without firing the callback.
 */
using UnityEngine;
using System;

public class AutoMovement : EventDispatcher 
{
	private Func<Transform, bool> 	_runCondition;
	private Action					_callback;
	/// <summary>
	/// Exists only while a run with a non-null condition is active; it is destroyed on stop or when
	/// polling finishes.
	/// </summary>
	private FTimer					_interruptionTimer = null;
	private GridControl 			_gridControl = null;
	private GameObject 				_target = null;
	private bool 					_pause = false;
	private bool 					_running = false;

	public AutoMovement() {
		_gridControl = GridControl.getInstance();
		ContextPausingManager.getInstance().addEventListener("pause_event", onPause);
	}

	void onPause(CustomEvent e)
	{
		_pause = (bool)e.getDataAt(0);
	}
	
	public void stop() {
		if (!_running)
			return;

		_running = false;
		FTimer.destroyTimer(ref _interruptionTimer);
		_gridControl.isRunning = false;
	}

	public bool isRunning() {
		return _running;
	}

	public bool run(GameObject pTarget, Func<Transform, bool> pCondition, Action pCallback, MBInteractiveObject lmbi)
	{
		// If the grid refuses the move, the previous target, condition and callback stay as they
		// were.
		bool runRes = _gridControl.autoMoveToObject(pTarget);

		if (!runRes) {
			_gridControl.waitForMouseUp = true;
			_gridControl.isRunning = false;
			return false;
		}

		_target = pTarget;
		_runCondition = pCondition;
		_callback = pCallback;

		var registeredObj = lmbi.interactiveObject;
		if (registeredObj != null && registeredObj.containsRegisteredOnRunCallback) {
			_callback += registeredObj.onRunCallback;
		}

		// A timer left over from an earlier run is reused. If the new run has no condition, the
		// timer is destroyed, so the callback is never fired from here.
		if (_interruptionTimer == null) {
			if (_runCondition != null) {
				_interruptionTimer = FTimer.createUpdateTimer(onInterruptUpdate);
			}
		}
		else if (_runCondition == null) {
			FTimer.destroyTimer(ref _interruptionTimer);
		}

		_running = true;
		return true;
	}

	void onInterruptUpdate() {
		if (_pause)
			return;

		// Keeps waiting while the grid still moves, the target exists and the condition returns
		// false.
		if (_gridControl.isRunning && _target != null && !_runCondition(_target.transform)) {
			return;
		}

		_running = false;

		if (!GameplayInput.MainInputPointer.active)
			_callback();
		
		FTimer.destroyTimer(ref _interruptionTimer);
		_runCondition = null;
		_callback = null;

		if (_target == null) {
			_gridControl.waitForMouseUp = true;
			_gridControl.isRunning = false;
		}
	}
}
