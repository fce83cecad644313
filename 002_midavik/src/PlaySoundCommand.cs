using UnityEngine;

/// <summary>
/// Plays a PlaySoundDescription on a sound object of its own and hands back its SoundController.
/// </summary>
public class PlaySoundCommand
{
    public const string SOUNDS_RESOURCES_PATH = "Sounds/";

    private PlaySoundDescription _description;

    public PlaySoundCommand()
    {
    }

    public void Init(PlaySoundDescription pDescription)
    {
        _description = pDescription;
    }

    public SoundController Execute()
    {
        GameObject lSoundObject = new GameObject("Sound_" + _description.soundId);
        Object.DontDestroyOnLoad(lSoundObject);
        lSoundObject.AddComponent<AudioSource>();
        SoundController lController = lSoundObject.AddComponent<SoundController>();
        lController.play(Resources.Load(SOUNDS_RESOURCES_PATH + _description.soundId) as AudioClip, _description.description);
        return lController;
    }
}
