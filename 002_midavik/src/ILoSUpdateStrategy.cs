/// <summary>
/// How a robot's line of sight is refreshed; RobotLineOfSightObject calls Update once a frame.
/// </summary>
public interface ILoSUpdateStrategy
{
    void Update();
}
