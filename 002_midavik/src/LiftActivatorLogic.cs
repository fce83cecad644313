/*
 * Flips a lift switch's animation between its two ends and, at the start of every flip, asks the
 * linked lift to align with the switch's level. A flip is refused while no lift is linked or while
 * the previous flip's timer is still running.
 */
using UnityEngine;

/// <inheritdoc />
public class LiftActivatorLogic : EventDispatcher
{
    private const int _ANIM_AIM_TO_LENGTH = 0;
    private const int _ANIM_AIM_TO_MIN = 1;
    private const int _ANIM_ON_LENGTH = 2;
    private const int _ANIM_ON_MIN = 3;
    private InteractiveLift _interactiveLift;
    private InteractiveLiftActivator _interactiveLiftActivator;

    private Animation _anim;
    private string _animSwitchClip;
    private int _currentState;

    public LiftActivatorLogic(Animation pAnimation, InteractiveLiftActivator pInteractiveLiftActivator)
    {
        _currentState = _ANIM_ON_MIN;
        _interactiveLiftActivator = pInteractiveLiftActivator;
        _anim = pAnimation;
        _anim.wrapMode = WrapMode.Once;
        _animSwitchClip = _anim.clip.name;
    }

    public void setInteractiveLift(InteractiveLift pInteractiveLift)
    {
        _interactiveLift = pInteractiveLift;
    }

    public void activateLift()
    {
        if (_interactiveLift == null)
        {
            return;
        }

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

        // A switch resting at the end moves toward 0, and one resting at 0 moves toward the end;
        // both directions wait the full clip length.
        _currentState = _currentState == _ANIM_ON_LENGTH ? _ANIM_AIM_TO_MIN : _ANIM_AIM_TO_LENGTH;

        float length = _anim[_animSwitchClip].length;
        FTimer.createTimer(length).addEventListener("e_timer_complete", handleCompleteSwitchAnimation);

        // Runs before the animation plays, on every accepted flip in either direction.
        _interactiveLift.alignLiftingPlatformToLevel(_interactiveLiftActivator.getLevel());

        float speed = Mathf.Abs(_anim[_animSwitchClip].speed);
        _anim[_animSwitchClip].speed = _currentState == _ANIM_AIM_TO_LENGTH ? speed : -speed;
        _anim.Play();
    }

    private void handleCompleteSwitchAnimation(CustomEvent e)
    {
        _currentState = _currentState == _ANIM_AIM_TO_LENGTH ? _ANIM_ON_LENGTH : _ANIM_ON_MIN;
    }
}
