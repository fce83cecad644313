using UnityEngine;

/// <summary>
/// Everything SoundControllerAlt.PlaySound needs to know about one sound to play.
/// </summary>
public struct SoundParams
{
    /// <summary>
    /// Shortest time in seconds between two plays of the same sound type.
    /// </summary>
    public const float DEFAULT_MIN_DELAY_FOR_SAME_SOUND_TYPE = 0.1f;

    public string soundType;
    public int forceSoundIndex;
    public bool loop;
    public bool generateNewAudioSource;
    public bool omitWhenAlreadyPlaying;
    public bool createStandaloneGO;
    public bool ignoreListenerVolume;
    public Vector3 position;
    /// <summary>
    /// The override group (a key of SoundControllerAlt's override sources) when isForOverride.
    /// </summary>
    public string soundTitle;
    /// <summary>
    /// Priority inside the override group; 0 is the highest.
    /// </summary>
    public int prio;
    public bool isForOverride;
    public float minDelayForSameSoundType;

    public SoundParams(string pSoundType, int pForceSoundIndex = -1, bool pLoop = false,
                       bool pGenerateNewAudioSource = false, bool pOmitWhenAlreadyPlaying = false,
                       bool pCreateStandaloneGO = false, bool pIgnoreListenerVolume = false,
                       Vector3 pPosition = default(Vector3), string pSoundTitle = "", int pPrio = 0,
                       bool pIsForOverride = false, float pMinDelayForSameSoundType = DEFAULT_MIN_DELAY_FOR_SAME_SOUND_TYPE)
    {
        soundType = pSoundType;
        forceSoundIndex = pForceSoundIndex;
        loop = pLoop;
        generateNewAudioSource = pGenerateNewAudioSource;
        omitWhenAlreadyPlaying = pOmitWhenAlreadyPlaying;
        createStandaloneGO = pCreateStandaloneGO;
        ignoreListenerVolume = pIgnoreListenerVolume;
        position = pPosition;
        soundTitle = pSoundTitle;
        prio = pPrio;
        isForOverride = pIsForOverride;
        minDelayForSameSoundType = pMinDelayForSameSoundType;
    }

    /// <summary>
    /// A random clip of the type, played once and skipped while the type is already playing.
    /// </summary>
    public static SoundParams getDefaultWithSoundType(string pSoundType)
    {
        return new SoundParams(pSoundType, -1, false, false, true);
    }

    /// <summary>
    /// The default sound, taking part in the override group pSoundTitle with priority pPrio.
    /// </summary>
    public static SoundParams createSoundParamsForOverride(string pSoundType, string pSoundTitle, int pPrio)
    {
        return new SoundParams(pSoundType, -1, false, false, true, false, false, Vector3.zero, pSoundTitle, pPrio, true);
    }
}
