/// <summary>
/// A level object that takes part in the shield node network through its ShieldNodeLogic.
/// </summary>
public interface IShieldDeviceGetter
{
    ShieldNodeLogic getShieldNodeLogic();
}
