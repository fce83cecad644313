/*
 * Plays the sounds of the shield network's power source. A ShieldNodeLogic built as an OVERCHARGER
 * is handed onConnect and onDisconnect. The _isConnected flag makes a repeated call to either one
 * do nothing, so the connect sound and the beam loop start only once per connection.
 */
using UnityEngine;

/// <summary>
/// The overcharger of the shield node network: the source of its power. It sounds its beam while
/// anything is linked to it.
/// </summary>
public class InteractiveShieldOvercharger : IInteractiveObject, IShieldDeviceGetter
{
    private ShieldNodeLogic _shieldNodeLogic;
    private ISoundControl _soundControl;
    private bool _isConnected;

    public InteractiveShieldOvercharger(int pId, int pType, int pRotation, GameObject pGameObject)
        : base(pId, pType, pRotation, pGameObject)
    {
        _soundControl = new BaseSoundControl(pGameObject, SoundNames.INTERACTIVE_OBJECTS_SHIELD_GENERATOR_OVERCHARGER_SOUNDS_DICT,
            SoundNames.INTERACTIVE_OBJECTS_BATTERY_SOUNDS_PATH_TO_RESOURCES, true);
        _shieldNodeLogic = new ShieldNodeLogic(this, onConnect, onDisconnect, ShieldNodeLogic.NodeType.OVERCHARGER);
    }

    public ShieldNodeLogic getShieldNodeLogic()
    {
        return _shieldNodeLogic;
    }

    private void onConnect()
    {
        if (_isConnected)
            return;

        _isConnected = true;
        _soundControl.playSound(SoundNames.SHIELD_GENERATOR_OVERCHARGER_CONNECT);
        // Unlike the one-shot connect sound, the beam loops until onDisconnect stops it by name.
        _soundControl.playSound(SoundNames.SHIELD_GENERATOR_OVERCHARGER_BEAM_LOOP, -1, true);
    }

    private void onDisconnect()
    {
        if (!_isConnected)
            return;

        _isConnected = false;
        // Only the loop is stopped; no sound marks the disconnect.
        _soundControl.stopSound(SoundNames.SHIELD_GENERATOR_OVERCHARGER_BEAM_LOOP);
    }
}
