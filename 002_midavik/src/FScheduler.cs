/*
 * Drives a list of IActionForSheduler actions through one shared cursor, _currentIndex, which is
 * -1 before the first start and after a non-looping run completes. startPerform sets the cursor
 * and calls performCurrent, which listens for the action's ACTION_END. When the action asks for
 * it, performCurrent also polls performCheckReady each frame through an update timer. Both ways an
 * action can end lead to onActionEnd, which unhooks the action through stopCurrent before moving
 * the cursor on. _isPerforming gates all of this.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs IActionForSheduler actions one after the other: the next starts when the current one
/// dispatches ACTION_END (or answers performCheckReady with true). After the last action it
/// dispatches COMPLETE_EVENT, or, when looping, starts again from the first (in a new random
/// order when random).
/// </summary>
public class FScheduler : EventDispatcher
{
    public const string COMPLETE_EVENT = "complete_event";

    private readonly List<IActionForSheduler> _actions = new List<IActionForSheduler>();
    private readonly bool _isRandom;
    private readonly bool _isLooped;
    /// <summary>
    /// -1 means no action is current, and getCurrentAction then returns null.
    /// </summary>
    private int _currentIndex = -1;
    private bool _isPerforming;
    private FTimer _readyCheckTimer;

    private FScheduler(bool pIsRandom, bool pIsLooped)
    {
        _isRandom = pIsRandom;
        _isLooped = pIsLooped;
    }

    public static FScheduler createScheduler(bool pIsRandom = false, bool pIsLooped = false)
    {
        return new FScheduler(pIsRandom, pIsLooped);
    }

    public void addAction(IActionForSheduler pAction)
    {
        _actions.Add(pAction);
    }

    public IActionForSheduler getCurrentAction()
    {
        if (_currentIndex < 0 || _currentIndex >= _actions.Count)
            return null;

        return _actions[_currentIndex];
    }

    /// <summary>
    /// Starts the actions; with pFromBeginning (or when none has run yet) from the first one,
    /// otherwise the current action is started again.
    /// </summary>
    public void startPerform(bool pFromBeginning)
    {
        if (_actions.Count == 0)
            return;

        // Unhooks the previous action's listener and timer without stopping that action, so an old
        // ACTION_END cannot advance the restarted run.
        stopCurrent(false);

        if (pFromBeginning || _currentIndex < 0 || _currentIndex >= _actions.Count)
            _currentIndex = 0;

        _isPerforming = true;
        performCurrent();
    }

    /// <summary>
    /// Stops the current action; with pDestroyActions every action is destroyed as well.
    /// </summary>
    public void stopPerform(bool pDestroyActions)
    {
        _isPerforming = false;
        // The cursor is kept, so a later startPerform(false) starts the same action again.
        stopCurrent(true);

        if (!pDestroyActions)
            return;

        foreach (IActionForSheduler lAction in _actions)
            lAction.destroy();
    }

    public void pause()
    {
        IActionForSheduler lAction = getCurrentAction();
        if (_isPerforming && lAction != null)
            lAction.pause();
    }

    public void resume()
    {
        IActionForSheduler lAction = getCurrentAction();
        if (_isPerforming && lAction != null)
            lAction.resume();
    }

    private void performCurrent()
    {
        // Callers set _currentIndex to a valid slot first; the action is not checked for null
        // here.
        IActionForSheduler lAction = getCurrentAction();
        // The listener is added before performCheckReady, and an action that is already ready ends
        // at once through onActionEnd. A chain of ready actions therefore advances through nested
        // calls within one frame.
        lAction.addEventListener(IActionForSheduler.ACTION_END, onActionEnd);

        if (lAction.performCheckReady())
        {
            onActionEnd(null);
            return;
        }

        if (lAction.repeatUntilReady)
            _readyCheckTimer = FTimer.createUpdateTimer(checkCurrentReady);
    }

    private void checkCurrentReady()
    {
        IActionForSheduler lAction = getCurrentAction();
        // The polling timer removes itself once the run has stopped.
        if (!_isPerforming || lAction == null)
        {
            FTimer.destroyTimer(ref _readyCheckTimer);
            return;
        }

        if (lAction.performCheckReady())
        {
            FTimer.destroyTimer(ref _readyCheckTimer);
            onActionEnd(null);
        }
    }

    private void stopCurrent(bool pStopAction)
    {
        if (_readyCheckTimer != null)
            FTimer.destroyTimer(ref _readyCheckTimer);

        IActionForSheduler lAction = getCurrentAction();
        if (lAction == null)
            return;

        lAction.removeEventListener(IActionForSheduler.ACTION_END, onActionEnd);
        if (pStopAction)
            lAction.stop();
    }

    private void onActionEnd(CustomEvent e)
    {
        // Removing the listener first means a second ACTION_END from the same action cannot
        // advance the run twice.
        stopCurrent(false);

        if (!_isPerforming)
            return;

        // With three actions the cursor goes 0, 1, 2, then 3. Without looping, 3 resets the cursor
        // to -1 and sends COMPLETE_EVENT; with looping it wraps to 0.
        _currentIndex++;
        if (_currentIndex >= _actions.Count)
        {
            if (!_isLooped)
            {
                _isPerforming = false;
                _currentIndex = -1;
                dispatchEvent(COMPLETE_EVENT);
                return;
            }

            if (_isRandom)
                shuffleActions();
            _currentIndex = 0;
        }

        performCurrent();
    }

    private void shuffleActions()
    {
        for (int i = _actions.Count - 1; i > 0; i--)
        {
            // Random.Range with ints excludes its maximum, so i + 1 lets an action keep its own
            // slot, as a Fisher-Yates shuffle needs.
            int j = Random.Range(0, i + 1);
            IActionForSheduler lAction = _actions[i];
            _actions[i] = _actions[j];
            _actions[j] = lAction;
        }
    }
}
