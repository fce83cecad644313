using UnityEngine;

/// <summary>
/// What RobotControl and the line of sight ask of a robot's bullet maker. The bullet makers built
/// on IRobotBulletMakerInternal_mb get every member from it; the turrets declare their own.
/// </summary>
public interface IRobotBulletMaker
{
    bool isSeeingPlayer();
    bool isAlarmed();
    bool isPlayerInMyView();
    void turnOnOffPlayerInView(bool isOn);
    void startAlarmOnPosition(Transform alarmingScoutTransform);
    void stopAlarm();
    void switchFire(bool isOn);
}
