using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A base class to handle functionality related sound operations
/// </summary>
public class BaseSoundControl : ISoundControl
{
    /// <summary>
    /// The audio sources dictionary. Key is a sound type and Valeua represented a represent a new component AudioSource
    /// </summary>
    protected Dictionary<string, AudioSource> _audioSourcesDict;
    /// <summary>
    /// The audio clips dictionary per audio source. Each Key is a represents a new component AudioSource, 
    /// Value is an array of clips.
    /// </summary>
    protected Dictionary<AudioSource, AudioClip[]> _audioClipsDictPerAudioSource;

    /// <summary>
    /// The sound controller instance.
    /// </summary>
    protected SoundControllerAlt _soundControllerInstance;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="BaseSoundControl"/> class.
    /// </summary>
    /// <param name="pGameObject">The game object.</param>
    /// <param name="pSoundsConfigDict">The sounds configuration dict.</param>
    /// <param name="pResourcesPath">The resources path.</param>
    /// <param name="pAddToFxSounds">If set to <c>true</c> add to fx sounds.</param>
    public BaseSoundControl (GameObject pGameObject,
                            Dictionary<string, string[]> pSoundsConfigDict,
                            string pResourcesPath = "Sounds/InteractiveObjects/", bool pAddToFxSounds = true)
    {        
        // initialize manager reference, which handled all shared sound operation
        _soundControllerInstance = SoundControllerAlt.getInstance();
        // Builds one AudioSource per sound type on pGameObject, and the clips each source can pick
        // from.
        _audioSourcesDict = _soundControllerInstance.CreateAudioSourcesDictAccordingSoundsDict(pSoundsConfigDict, out _audioClipsDictPerAudioSource,
                                                                                               pGameObject, pResourcesPath);
    }
    
    /// <summary>
    /// Mutes all sounds.
    /// </summary>
    /// <param name="pMute">If set to <c>true</c> p mute.</param>
    public bool muteAllSounds(bool pMute)
    {
        return _soundControllerInstance.MuteAllSounds(_audioSourcesDict, pMute);
    }
    
    /// <summary>
    /// Mutes the sound.
    /// </summary>
    /// <returns><c>true</c>, if sound was muted, <c>false</c> otherwise.</returns>
    /// <param name="soundType">Sound type.</param>
    /// <param name="pMute">If set to <c>true</c> p mute.</param>
    public bool muteSound(string soundType, bool pMute)
    {
        // Every method passes the two dictionaries to the shared SoundControllerAlt, which holds
        // the logic. This class only keeps per-object state.
        return _soundControllerInstance.MuteSound(_audioSourcesDict, 
                                                  _audioClipsDictPerAudioSource, 
                                                  soundType, 
                                                  pMute);
    }
    
    /// <summary>
    /// Determines whether this instance is playing sound the specified soundType.
    /// </summary>
    /// <returns><c>true</c> if this instance is playing sound the specified soundType; otherwise, <c>false</c>.</returns>
    /// <param name="soundType">Sound type.</param>
    public bool isPlayingSound(string soundType)
    {
        return _soundControllerInstance.IsPlayingSound(_audioSourcesDict,
                                                   _audioClipsDictPerAudioSource,
                                                   soundType);
    }
    
    /// <summary>
    /// Plaies the sound.
    /// </summary>
    /// <returns><c>true</c>, if sound was played, <c>false</c> otherwise.</returns>
    /// <param name="soundType">Sound type.</param>
    /// <param name="clipIndex">Clip index.</param>
    /// <param name="loop">If set to <c>true</c> loop.</param>
    /// <param name="pGenerateNewAudioSource">If set to <c>true</c> p generate new audio source.</param>
    /// <param name="pOmitWhenAlreadyPlaying">If set to <c>true</c> p omit when already playing.</param>
    [System.Obsolete("Use playSound method with struct param instead!")]
    public bool playSound(string soundType, int pForceSoundIndex = -1, 
                          bool loop = false, bool pGenerateNewAudioSource = false,
                          bool pOmitWhenAlreadyPlaying = false,
                          bool pCreateStandaloneGO = false, bool pIgnoreListenerVolume = false)
    {
        // pForceSoundIndex -1 is passed by every caller here when no particular clip is wanted.
        return _soundControllerInstance.PlaySound(_audioSourcesDict,
                                                  _audioClipsDictPerAudioSource,
                                                  soundType,
                                                  pForceSoundIndex,
                                                  loop, 
                                                  pGenerateNewAudioSource, 
                                                  pOmitWhenAlreadyPlaying,
                                                  pCreateStandaloneGO,
                                                  pIgnoreListenerVolume);
    }
    
    /// <summary>
    /// Plaies the sound.
    /// </summary>
    /// <returns><c>true</c>, if sound was played, <c>false</c> otherwise.</returns>
    /// <param name="pSoundParams">P sound parameters.</param>
    public bool playSound(SoundParams pSoundParams)
    {
        return _soundControllerInstance.PlaySound(_audioSourcesDict,
                                              _audioClipsDictPerAudioSource,
                                              pSoundParams);       
    } 
    
    /// <summary>
    /// Randomizes the play sound with percentage.
    /// </summary>
    /// <returns><c>true</c>, if play sound with percentage rndPercentileSoundIndex was randomized, <c>false</c> otherwise.</returns>
    /// <param name="pSoundType">Sound type.</param>
    /// <param name="pPercentage">Percentage.</param>
    /// <param name="pLoop">If set to <c>true</c> loop.</param>
    /// <param name="pGenerateNewAudioSource">If set to <c>true</c> p generate new audio source.</param>
    /// <param name="pOmitWhenAlreadyPlaying">If set to <c>true</c> p omit when already playing.</param>
    [System.Obsolete("Use randomizePlaySoundWithPercentage method with struct param instead!")]
    public bool randomizePlaySoundWithPercentage(string pSoundType, int pPercentage, bool pLoop = false, bool pGenerateNewAudioSource = false, bool pOmitWhenAlreadyPlaying = false)
    {
        return _soundControllerInstance.RandomizeSoundWithPercentage(_audioSourcesDict,
                                                                     _audioClipsDictPerAudioSource,
                                                                     pSoundType,
                                                                     pPercentage,                                                                     
                                                                     pLoop,
                                                                     pGenerateNewAudioSource, pOmitWhenAlreadyPlaying);
    }
    
    /// <summary>
    /// Randomizes the play sound with percentage.
    /// </summary>
    /// <returns><c>true</c>, if play sound with percentage rndPercentileSoundIndex was randomized, <c>false</c> otherwise.</returns>
    /// <param name="pSoundParams">P sound parameters.</param>
    /// <param name="pPercentage">Percentage.</param>
    public bool randomizePlaySoundWithPercentage(SoundParams pSoundParams, int pPercentage)
    {
        return _soundControllerInstance.RandomizeSoundWithPercentage(_audioSourcesDict,
                                                          _audioClipsDictPerAudioSource, 
                                                          pSoundParams, 
                                                          pPercentage);        
    }

    /// <summary>
    /// Plays the sound including delay.
    /// </summary>
    /// <returns><c>true</c>, if sound including delay was played, <c>false</c> otherwise.</returns>
    /// <param name="pSoundParams">P sound parameters.</param>
    /// <param name="pPercentage">P percentage.</param>
    public bool playSoundIncludingDelay(SoundParams pSoundParams, int pPercentage)
    {
        // The int overload takes a percentage. The float overload below takes a fraction instead.
        return _soundControllerInstance.PlaySoundIncludingDelay(_audioSourcesDict,
                                                     _audioClipsDictPerAudioSource, pSoundParams, pPercentage);
    }
    
    /// <summary>
    /// Plays the sound including delay, fraction int replaced to float
    /// </summary>
    /// <returns><c>true</c>, if sound including delay was played, <c>false</c> otherwise.</returns>
    /// <param name="pSoundParams">P sound parameters.</param>
    /// <param name="pFraction">P fraction.</param>
    public bool playSoundIncludingDelay(SoundParams pSoundParams, float pFraction)
    {
        return _soundControllerInstance.PlaySoundIncludingDelay(_audioSourcesDict,
                                                     _audioClipsDictPerAudioSource, pSoundParams, pFraction);
    }
    
    /// <summary>
    /// Plays sound with preset percentage. ANOTHER COPY EXIST TO FIX OLD PARAMETERS ISSUE
    /// </summary>
    /// <returns><c>true</c>, if play sound with percentage rndPercentileSoundIndex was randomized, <c>false</c> otherwise.</returns>
    /// <param name="pSoundParams">Sound parameters.</param>
    /// <param name="pFraction">Fraction.</param>
    public bool randomizePlaySoundWithPercentage(SoundParams pSoundParams, float pFraction)
    {
        return _soundControllerInstance.RandomizeSoundWithPercentage(_audioSourcesDict,
                                                                     _audioClipsDictPerAudioSource, 
                                                                     pSoundParams, pFraction);        
    }
    
    /// <summary>
    /// Stops the sound.
    /// </summary>
    /// <returns><c>true</c>, if sound was stopped, <c>false</c> otherwise.</returns>
    /// <param name="soundType">Sound type.</param>
    public bool stopSound(string soundType)
    {
        return _soundControllerInstance.StopSound(_audioSourcesDict, _audioClipsDictPerAudioSource, soundType);        
    }
    
    /// <summary>
    /// Sets the audio source parameters.
    /// </summary>
    /// <returns><c>true</c>, if audio source parameters was set, <c>false</c> otherwise.</returns>
    /// <param name="soundType">Sound type.</param>
    /// <param name="pLoop">If set to <c>true</c> p loop.</param>
    public bool setAudioSourceParams(string soundType, bool pLoop)
    {
        return _soundControllerInstance.SetAudioSourceParams(
                                                        _audioSourcesDict,
                                                             soundType, pLoop);       
    }
    
    /// <summary>
    /// Clean this instance.
    /// </summary>
    public void Clean()
    {
        // After Clean, any further call throws because the dictionaries and controller are null.
        // Callers drop their reference.
        _soundControllerInstance = null;
        // Clearing the shared dictionary instances also empties them for anyone else holding a
        // reference.
        _audioClipsDictPerAudioSource.Clear();
        _audioSourcesDict.Clear();        
        _audioSourcesDict = null;
        _audioClipsDictPerAudioSource = null;
    }
}
