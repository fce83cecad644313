/*
 * Runs the switch animation of a cell slot activator between its two ends and raises
 * ON_COMPLETE_ACTIVATION when a move finishes. It also keeps the slot list handed over by
 * BridgeLogic and answers whether every slot holds a cell of matching colour.
 */
using UnityEngine;
using System.Collections.Generic;

/// <inheritdoc />
public class CellSlotActivatorsLogic : EventDispatcher
{
    public const string ON_COMPLETE_ACTIVATION = "on_complete_activation";
    /// <summary>
    /// Two moving states and two resting states; the switch starts resting at time 0.
    /// </summary>
    private const int _ANIM_AIM_TO_LENGTH = 1;
    private const int _ANIM_AIM_TO_MIN = 2;
    private const int _ANIM_ON_LENGTH = 3;
    private const int _ANIM_ON_MIN = 4;
    private List<InteractiveLiftAndBridgeCellSlots> _interactiveCellSlots;
    private Animation _anim;
    private string _animSwitchClip;
    private InteractiveCellSlotsActivator _interactiveCellSlotActivator;
    private int _currentState;

    public CellSlotActivatorsLogic(Animation pAnimation, InteractiveCellSlotsActivator pInteractiveCellSlotActivator)
    {
        _interactiveCellSlotActivator = pInteractiveCellSlotActivator;
        _currentState = _ANIM_ON_MIN;
        _anim = pAnimation;
        _anim.wrapMode = WrapMode.Once;
        _animSwitchClip = _anim.clip.name;
    }

    /// <summary>
    /// Ignored while the switch is animating; otherwise it plays the clip from its current end to
    /// the other.
    /// </summary>
    public void activate()
    {
        if (_currentState == _ANIM_AIM_TO_LENGTH || _currentState == _ANIM_AIM_TO_MIN)
        {
            return;
        }

        if (_currentState == _ANIM_ON_MIN)
        {
            _anim[_animSwitchClip].time = 0;
        }
        else
        {
            _anim[_animSwitchClip].time = _anim[_animSwitchClip].length;
        }

        // A switch resting at the end moves toward 0, and one resting at 0 moves toward the end.
        _currentState = _currentState == _ANIM_ON_LENGTH ? _ANIM_AIM_TO_MIN : _ANIM_AIM_TO_LENGTH;

        // The timer always waits the full clip length, whichever direction the clip plays.
        float length = _anim[_animSwitchClip].length;
        FTimer.createTimer(length).addEventListener("e_timer_complete", handleCompleteSwitchAnimation);

        // Only the magnitude of the existing speed is kept, so a speed of -1.5 left by a backward
        // move becomes 1.5 forward or -1.5 backward.
        float speed = Mathf.Abs(_anim[_animSwitchClip].speed);
        _anim[_animSwitchClip].speed = _currentState == _ANIM_AIM_TO_LENGTH ? speed : -speed;
        _anim.Play();
    }

    public void cellIsTakenOff()
    {
        _interactiveCellSlotActivator.makeConnectedDeviceInactive();
    }

    private void handleCompleteSwitchAnimation(CustomEvent e)
    {
        _currentState = _currentState == _ANIM_AIM_TO_LENGTH ? _ANIM_ON_LENGTH : _ANIM_ON_MIN;

        dispatchEvent(ON_COMPLETE_ACTIVATION);
    }

    public void initCellSlots(List<InteractiveLiftAndBridgeCellSlots> pInteractiveCellSlots)
    {
        _interactiveCellSlots = pInteractiveCellSlots;
    }

    public bool isConnectedWithSlots()
    {
        return _interactiveCellSlots != null && _interactiveCellSlots.Count > 0;
    }

    /// <summary>
    /// A null list gives false, but an empty list gives true because no slot fails the check.
    /// isConnectedWithSlots is the method that rejects an empty list.
    /// </summary>
    public bool matchColors()
    {
        if (_interactiveCellSlots == null)
        {
            return false;
        }

        foreach (InteractiveLiftAndBridgeCellSlots i in _interactiveCellSlots)
        {
            if (!i.isActivated())
            {
                return false;
            }
        }

        return true;
    }
}
