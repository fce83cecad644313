/// <summary>
/// Something that plays sounds through an assigned ISoundControl.
/// </summary>
public interface IAudible
{
    void assignSoundControl(ISoundControl lSC);

    bool playSound(string soundType, int pForceSoundIndex = -1, bool loop = false, bool pGenerateNewAudioSource = false, bool pOmitWhenAlreadyPlaying = false, bool pCreateStandaloneGO = false);

    bool playSound(SoundParams pSoundParams);

    bool playSoundIncludingDelay(SoundParams pSoundParams, float pFraction);
}
