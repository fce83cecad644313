using UnityEngine;

/// <summary>
/// A beacon of the shield node network: it links to the nodes in range and hums while it is
/// powered by an overcharger.
/// </summary>
public class InteractiveShieldNode : IInteractiveObject, IShieldDeviceGetter
{
    private ShieldNodeLogic _shieldNodeLogic;
    private ISoundControl _soundControl;
    private bool _isPowered;

    public InteractiveShieldNode(int pId, int pType, int pRotation, GameObject pGameObject)
        : base(pId, pType, pRotation, pGameObject)
    {
        _soundControl = new BaseSoundControl(pGameObject, SoundNames.INTERACTIVE_OBJECTS_SHIELD_GENERATOR_BEACON_SOUNDS_DICT,
            SoundNames.INTERACTIVE_OBJECTS_BATTERY_SOUNDS_PATH_TO_RESOURCES, true);
        _shieldNodeLogic = new ShieldNodeLogic(this, onConnect, onDisconnect, ShieldNodeLogic.NodeType.BEACON);
    }

    public ShieldNodeLogic getShieldNodeLogic()
    {
        return _shieldNodeLogic;
    }

    private void onConnect()
    {
        if (_isPowered)
            return;

        _isPowered = true;
        _soundControl.playSound(SoundNames.SHIELD_GENERATOR_BEACON_ACTIVE, -1, true);
    }

    private void onDisconnect()
    {
        if (!_isPowered)
            return;

        _isPowered = false;
        _soundControl.stopSound(SoundNames.SHIELD_GENERATOR_BEACON_ACTIVE);
    }
}
