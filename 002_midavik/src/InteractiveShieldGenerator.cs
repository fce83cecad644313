using UnityEngine;

/// <summary>
/// A shield generator of the shield node network: while an overcharger powers it through the
/// nodes it runs (its loop sound plays), and it winds down when the power is lost.
/// </summary>
public class InteractiveShieldGenerator : IInteractiveObject, IShieldDeviceGetter
{
    /// <summary>
    /// Clip indices of SHIELD_GENERATOR_STATE: the running loop and the winding down.
    /// </summary>
    private const int SOUND_RUNNING = 0;
    private const int SOUND_STOPS = 1;

    private ShieldNodeLogic _shieldNodeLogic;
    private ISoundControl _soundControl;
    private bool _isPowered;

    public InteractiveShieldGenerator(int pId, int pType, int pRotation, GameObject pGameObject)
        : base(pId, pType, pRotation, pGameObject)
    {
        _soundControl = new BaseSoundControl(pGameObject, SoundNames.INTERACTIVE_OBJECTS_SHIELD_GENERATOR_SOUNDS_DICT,
            SoundNames.INTERACTIVE_OBJECTS_BATTERY_SOUNDS_PATH_TO_RESOURCES, true);
        _shieldNodeLogic = new ShieldNodeLogic(this, onConnect, onDisconnect, ShieldNodeLogic.NodeType.GENERATOR);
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
        Main.getInstance().increaseAmountOfShieldGenerators();
        _soundControl.playSound(SoundNames.SHIELD_GENERATOR_STATE, SOUND_RUNNING, true);
    }

    private void onDisconnect()
    {
        if (!_isPowered)
            return;

        _isPowered = false;
        Main.getInstance().decreaseAmountOfShieldGenerators();
        _soundControl.playSound(SoundNames.SHIELD_GENERATOR_STATE, SOUND_STOPS);
    }
}
