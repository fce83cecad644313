/// <summary>
/// Clip indices of a robot's two-clip sounds, e.g. the left and right step of "RobotStep".
/// </summary>
public enum RobotSoundState
{
    STEP01 = 0,
    STEP02 = 1,
}
