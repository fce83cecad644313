/// <summary>
/// Plays the sounds of one object; BaseSoundControl implements it over SoundControllerAlt.
/// </summary>
public interface ISoundControl
{
    bool muteSound(string soundType, bool pMute);

    bool playSound(string soundType, int pForceSoundIndex = -1,
                   bool loop = false, bool pGenerateNewAudioSource = false,
                   bool pOmitWhenAlreadyPlaying = false,
                   bool pCreateStandaloneGO = false, bool pIgnoreListenerVolume = false);

    bool playSound(SoundParams pSoundParams);

    bool playSoundIncludingDelay(SoundParams pSoundParams, float pFraction);

    bool stopSound(string soundType);

    void Clean();
}
