/*
 * Abstract base for tweens that run once per frame. play stores the config, resets the elapsed
 * time, records the start position and starts an update timer that calls the subclass's onUpdate.
 * stop and completion both end in interrupt, which destroys the timer and clears the in-progress
 * flag. onComplete dispatches ON_COMPLETE only after interrupting, so listeners already see
 * isRunning() as false.
 */
using System;
using UnityEngine;
using FFramework;

public abstract class AFTween : EventDispatcher
{
    public const string ON_COMPLETE = "on_complete";

    protected System.Func<Vector3, bool> _onCheckIfMoveCanBePerformed;

    protected FTimer _updateTimer;
    protected bool _isInProgress;
    protected float _initTime;
    protected FTweenConfig? _config;
    protected float _lastDistance;
    /// <summary>
    /// Despite its name, this value adds up the time elapsed since play; subclasses compare it with
    /// the configured time.
    /// </summary>
    protected float _remainingTime;
    protected Vector3 _initPos;

    protected abstract void onUpdate();

    public virtual bool isRunning()
    {
        return _isInProgress;
    }

    public virtual void stop()
    {
        interrupt();
    }

    public virtual void play(FTweenConfig pConfig)
    {
        _config = pConfig;
        _remainingTime = 0f;
        _initPos = pConfig.gameObject.transform.position;

        // A timer is created only when none exists. Calling play while a tween runs restarts it
        // from the current position and keeps the one timer.
        if (_updateTimer == null)
        {
            _updateTimer = FTimer.createUpdateTimer(onUpdate);
        }
        _isInProgress = true;
    }

    protected virtual void interrupt()
    {
        FTimer.destroyTimer(ref _updateTimer);
        _isInProgress = false;
    }

    protected virtual void onComplete()
    {
        interrupt();
        dispatchEvent(ON_COMPLETE);
    }
}
