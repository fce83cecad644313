/*
 * Snares the robot a projectile hits: the camera shakes, isAffectedBySnaring is set, and a timer
 * of EARTH_SNARE_TIME clears the flag again. snare and onSnaringComplete share the _snaringTimer
 * field.
 */
using UnityEngine;

public class EarthRobotImpactProjectileBehaviour : BaseImpactProjectileBehaviour
{
    private FTimer _snaringTimer;
    private Pointer<FTimer> _snaringTimerPtr;
    private RobotControl _robotControl;

    public EarthRobotImpactProjectileBehaviour(GameObject pGameObject) : base(pGameObject)
    {
        // The pointer gives FTimer.createTimer a getter and setter for _snaringTimer instead of
        // the field's current value.
        _snaringTimerPtr = new Pointer<FTimer>(
            () => _snaringTimer,
            (value) => _snaringTimer = value);

        _robotControl = _parent.GetComponent<RobotControl>();
    }

    public override void onImpact(BaseSelfProjectileBehaviour pSelfProjectileBehaviour)
    {
        // The shake runs even when _parent is null, because it comes before the check.
        CameraShaking.getInstance().shake();
        if (_parent == null)
        {
            return;
        }

        snare();
    }

    private void snare()
    {
        // Destroying the old timer first makes a repeated hit restart the full snare time.
        FTimer.destroyTimer(ref _snaringTimer);
        if (_robotControl == null)
        {
            return;
        }
        
        // A zero or negative snare time skips snaring.
        if (DevicesLevelValues.EARTH_SNARE_TIME <= 0)
        {
            return;
        }
        _robotControl.isAffectedBySnaring = true;
        _robotControl.showSnareEffect();

        _snaringTimer = FTimer.createTimer(DevicesLevelValues.EARTH_SNARE_TIME, _snaringTimerPtr, false, -1f, null, false);
        _snaringTimer.addEventListener("e_timer_complete", onSnaringComplete);
        _snaringTimer.initGlobalPauseListener();
    }

    private void onSnaringComplete(CustomEvent e)
    {
        // Handles the case where the parent or its RobotControl is gone by the time the timer
        // ends.
        if (_parent == null || _robotControl == null)
        {
            return;
        }
        _robotControl.isAffectedBySnaring = false;
        _robotControl.showSnareEffect();
    }
}
