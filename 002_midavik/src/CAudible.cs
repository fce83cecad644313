/// <summary>
/// Plays sounds through the ISoundControl assigned to it; without one it plays nothing and
/// answers false.
/// </summary>
public class CAudible : IAudible
{
    /// <summary>
    /// Null until assignSoundControl is called; while it is null, every play method returns false
    /// without playing anything.
    /// </summary>
    protected ISoundControl _soundControl;

    public CAudible()
    {
    }

    /// <summary>
    /// Passing null clears the sound control, so playing is off again.
    /// </summary>
    public virtual void assignSoundControl(ISoundControl lSC)
    {
        _soundControl = lSC;
    }

    public virtual bool playSound(string soundType, int pForceSoundIndex = -1, bool loop = false, bool pGenerateNewAudioSource = false, bool pOmitWhenAlreadyPlaying = false, bool pCreateStandaloneGO = false)
    {
        if (_soundControl == null)
            return false;

        // All options are passed on unchanged, and the result is whatever the sound control
        // returns.
        return _soundControl.playSound(soundType, pForceSoundIndex, loop, pGenerateNewAudioSource, pOmitWhenAlreadyPlaying, pCreateStandaloneGO);
    }

    public virtual bool playSound(SoundParams pSoundParams)
    {
        if (_soundControl == null)
            return false;

        return _soundControl.playSound(pSoundParams);
    }

    public virtual bool playSoundIncludingDelay(SoundParams pSoundParams, float pFraction)
    {
        if (_soundControl == null)
            return false;

        // pFraction is forwarded unchanged; this class does not read or check it.
        return _soundControl.playSoundIncludingDelay(pSoundParams, pFraction);
    }
}
