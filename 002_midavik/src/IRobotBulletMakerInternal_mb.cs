/*
 * Base MonoBehaviour for an enemy robot's combat state. It answers alarm and visibility queries
 * and drives spotting and alarm reactions through the IInternalBulletMaker held in
 * _internalBulletMaker, which must be assigned before those methods run. Empty virtual hooks such
 * as switchFire and stopAlarm return nothing or false here and are meant to be overridden. When
 * the GameObject is destroyed, the bullet maker's clean removes its async registrations.
 */
using UnityEngine;
using System.Collections;

public class IRobotBulletMakerInternal_mb : MonoBehaviour
{

    protected int _myID;
    protected IInternalBulletMaker _internalBulletMaker;
    public float _countDownBeforeMayShoot;

    protected LevelGridControl _levelGridControl;

    protected IPausableObjectsContainer _pausablesContainer;

    private void Awake()
    {
        _pausablesContainer = new PausableProjectilesContainer();
    }

    public void initMyId()
    {
        // Called from the IInternalBulletMaker constructor; it requires an MBInteractiveObject
        // whose interactiveObject is set.
        _myID = gameObject.GetComponent<MBInteractiveObject>().interactiveObject.getId();
    }

    public IInternalBulletMaker getInternalBulletMaker()
    {
        return _internalBulletMaker;
    }

    public virtual bool amIAlarmed()
    {
        return _internalBulletMaker.iRobotControl.iAmAlarmed;
    }

    public virtual bool isSeeingPlayer()
    {
        return _internalBulletMaker.robotLineOfSightObject.isSeeingPlayer();
    }
    public virtual bool isAlarmed()
    {
        return _internalBulletMaker.robotLineOfSightObject.isAlarmed();
    }

    /// <summary>
    /// With a positive delay, first plays the reaction: it notifies the robot, raises the
    /// animation's spotted flag, resets control and marks the last seen position as the goal. In
    /// every case the last-seen time and position are refreshed and the robot is alarmed. After 0.1
    /// s the spotted flag is cleared only if it was raised, and the chase timer restarts from
    /// chaseDuration, 2.0 by default.
    /// </summary>
    protected virtual IEnumerator onPlayerSpotted(float delay = 0.0f)
    {
        bool reationTimeIsOn = false;
        if (delay > 0.0f)
        {
            reationTimeIsOn = true;
            _internalBulletMaker.iRobotControl.onPlayerSpotted(delay);
            _internalBulletMaker.robotAnimationControl.onPlayerSpotted(true);
            _internalBulletMaker.iRobotControl.resetRobotControl();
            _internalBulletMaker.iRobotControl.rememberTheLastPlayerPosition();
            _internalBulletMaker.iRobotControl.goToTheLastSeenPlayerPosition = true;
        }
        _internalBulletMaker.iRobotControl.getPathFindingBehaviour().resetLastTimeOfSeeingPlayer();
        _internalBulletMaker.iRobotControl.rememberTheLastPlayerPosition();
        _internalBulletMaker.iRobotControl.iAmAlarmed = true;
        yield return new WaitForSeconds(0.1f);
        if (reationTimeIsOn)
            _internalBulletMaker.robotAnimationControl.onPlayerSpotted(false);
        _internalBulletMaker.robotControl.chaseCountTime = _internalBulletMaker.iRobotControl.getPathFindingBehaviour().enemyInternalSettings.chaseDuration;
    }

    public virtual void turnOnOffPlayerInView(bool isOn)
    {
        _internalBulletMaker.iRobotControl.getPathFindingBehaviour().turnOnOffPlayerInView(isOn);
    }

    public virtual bool isPlayerInMyView()
    {
        return _internalBulletMaker.playerInView;
    }
    public virtual int getMyId()
    {
        return _myID;
    }
    public virtual void onEscapingNPCSpotted()
    {
        _internalBulletMaker.robotSoundControl.playOrStopSound("npcSpotted", true, 1.0f);

    }

    public virtual void startAlarmOnPosition(Transform alarmingScoutTransform)
    {
        // Ignored while the player is already in view, or when the robot's grid level differs from
        // the player's level at index 2 of playerPosition.
        if (_internalBulletMaker.playerInView)
            return;
        if (_internalBulletMaker.mbInteractiveObject.getLevel() != _internalBulletMaker.gridControl.playerPosition[2])
            return;
        _internalBulletMaker.iRobotControl.iAmAlarmed = true;
        _internalBulletMaker.iRobotControl.rememberTheLastPlayerPosition();
        // onAlarmStarted sets playerInView, so later alarm calls return early until that flag is
        // cleared.
        onAlarmStarted(0.0f);
    }

    protected virtual void onAlarmStarted(float delay = 0.0f)
    {
        _internalBulletMaker.iRobotControl.goToTheLastSeenPlayerPosition = true;
        _internalBulletMaker.playerInView = true;
        _internalBulletMaker.robotControl.chaseCountTime = _internalBulletMaker.iRobotControl.getPathFindingBehaviour().enemyInternalSettings.chaseDuration;
    }
    
    public void onDamageTaken()
    {
        _internalBulletMaker.playRobotGetHitSound();
    }

    public virtual bool checkIfTargetIsMe(Transform target)
    {
        if (_internalBulletMaker.myAtackTarget == target)
            return true;

        return false;
    }

    private void OnDestroy()
    {
        // Skips the cleanup when no bullet maker was assigned.
        if (_internalBulletMaker != null)
        {
            _internalBulletMaker.clean();
        }
    }

    public void stopHybrid()
    {
        // switchFire does nothing in this class unless a subclass overrides it.
        switchFire(false);
        _internalBulletMaker.robotAnimationControl.robotCurrentState = IRobotAnimationControl.RobotState.DIED;
    }

    public virtual void turnOnOffOilInView(bool isOn, int[] lastOilPostitonValue = null)
    {

    }

    public virtual void switchFire(bool isOn)
    {

    }
    public virtual void stopAlarm()
    {

    }
    public virtual bool isEscapingFromPlayer()
    {
        return false;
    }
}
