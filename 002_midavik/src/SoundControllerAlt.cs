/*
 * Plays, stops, mutes and queries game sounds that callers keep in a pair of dictionaries: sound
 * type to AudioSource, and AudioSource to its loaded clips.
 * CreateAudioSourcesDictAccordingSoundsDict builds that pair once per GameObject, and the other
 * methods take it back on every call. PlaySound is the core path: it checks the global sound
 * switch, picks a clip, adjusts the volume, culls by distance, throttles repeats, plays and then
 * applies priority overrides. The delay and percentage variants only gate calls to PlaySound.
 * Timestamps and the override table are static, so every caller shares them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instance methods read no per-instance data; all shared state lives in static fields, and
/// getInstance creates a single hidden GameObject to host the component.
/// </summary>
public class SoundControllerAlt : MonoBehaviour
{
    #region DATA - params

    public const float SOUNDS_FX_VOLUME_FACTOR = 1f;
    public const float MIN_DELAY_BETWEEN_SAME_SOUND = 0.1f; 

    private const int _LATEST_PLAYED_SOUNDS_QUEUE_COUNT = 3;
    /// <summary>
    /// When false, PlaySound skips the override step even for sounds flagged isForOverride.
    /// </summary>
    private static readonly bool _IS_OVERRIDE_SYSTEM_ENABLED = true;

    #endregion

    #region DATA - fields

    private static SoundsXMLConfigController soundsXMLConfigController;
    private static GridControl _gridControl;
    /// <summary>
    /// Time.time of the last success through either PlaySoundIncludingDelay overload; one value
    /// gates delayed sounds of every type together.
    /// </summary>
    private static float _timeStampOfDelayedSoundPlayedLately = 0f;
    private static SoundControllerAlt _instance;

    //override system
    private static Dictionary<string, Dictionary<int, AudioSource>> _overrideAudioSources = new Dictionary<string, Dictionary<int, AudioSource>>();

    /// <summary>
    /// Last successful play time per sound type, used by PlaySound to enforce each sound's
    /// minDelayForSameSoundType.
    /// </summary>
    private static Dictionary<string, float> _latestSoundsTimeStamps = new Dictionary<string, float>();

    #endregion

    #region PROPERTIES

    public static Dictionary<string, Dictionary<int, AudioSource>> overrideAudioSources { get { return _overrideAudioSources; } }

    #endregion

    #region METHODS - init

    public static SoundControllerAlt getInstance()
    {
        // After the host object is destroyed, Unity's overloaded == reports null, so a new host is
        // made and the override table is filled again.
        if (_instance == null)
        {
            GameObject obj = new GameObject("_soundControllerAlt");
            _instance = obj.AddComponent<SoundControllerAlt>();

            //override system
            initOverrideSystemDict();
        }
        return _instance;
    }

    /// <summary>
    /// Add throws on duplicate keys, so this must run only while the table is empty: on first
    /// creation, or after OnDestroy has cleared it.
    /// </summary>
    private static void initOverrideSystemDict()
    {
        //key = sound type, value = prio and audio source
        _overrideAudioSources.Add("oComboIncrease", new Dictionary<int, AudioSource>());
        _overrideAudioSources.Add("oComboFail", new Dictionary<int, AudioSource>());
        _overrideAudioSources.Add("oOverpower", new Dictionary<int, AudioSource>());
        _overrideAudioSources.Add("oShieldDown", new Dictionary<int, AudioSource>());
    }

    /// <summary>
    /// Each key of pSoundNamesDict gets its own AudioSource on pGameObject, and its clips array is
    /// the same length as its name array. The caller must keep both returned dictionaries, because
    /// every play, stop and query method looks the source up in the clips dictionary too. A
    /// duplicate AudioSource key cannot occur, since each source is new.
    /// </summary>
    public Dictionary<string, AudioSource> CreateAudioSourcesDictAccordingSoundsDict(Dictionary<string, string[]> pSoundNamesDict, out Dictionary<AudioSource, AudioClip[]> pOutAudioClipsDict, GameObject pGameObject, string pResourcePathPrefix)
    {
        //according dict - pSoundNamesDict - AudioSources will be created, and instances of whom will be placed inside dictionary to return.
        //if one of the sound is null during loading, you can ignore it when override system is not used for some particular sound ...

        Dictionary<string, AudioSource> returnDict = new Dictionary<string, AudioSource>();
        pOutAudioClipsDict = new Dictionary<AudioSource, AudioClip[]>();

        // PlaySound uses this cached controller for volume if it exists; otherwise PlaySound falls
        // back to the static AdjustVolumeOfSound.
        if (soundsXMLConfigController == null)
        {
            soundsXMLConfigController = SoundsXMLConfigController.getInstance();
        }

        AudioSource curAudioSource;
        AudioClip[] curAudioClip;
        string[] curSoundsNames;
        string curResourceName;
        string curFullPathToResource;

        foreach (string soundTypeName in pSoundNamesDict.Keys)
        {
            //create audio source for the given sound type name
            curAudioSource = pGameObject.AddComponent<AudioSource>();
            GFTools.prepareAudioSource(curAudioSource);
            curAudioSource.playOnAwake = false;
            returnDict.Add(soundTypeName, curAudioSource);
            //load audio clip(s) for the current sound name/type

            curSoundsNames = pSoundNamesDict[soundTypeName];
            curAudioClip = new AudioClip[curSoundsNames.Length];

            // Missing resources leave a null at their index rather than shrinking the array, so
            // forceSoundIndex positions still match the configured names.
            for (int i = 0; i < curSoundsNames.Length; i++)
            {
                curResourceName = curSoundsNames[i];
            
                curFullPathToResource = GetProperPathToResourceIncludingStar(pResourcePathPrefix, curResourceName);

                // The cast with as gives null for both a missing resource and an asset that is not
                // an AudioClip.
                curAudioClip[i] = Resources.Load(curFullPathToResource) as AudioClip;

                if (curAudioClip[i] == null)
                {
                    continue;
                }

                // The first clip that loads becomes the default clip; if none load, the source
                // keeps no clip.
                if (curAudioSource.clip == null)
                {
                    curAudioSource.clip = curAudioClip[i];
                }

                // The clip is renamed to its configured name because PlaySound looks up the
                // per-sound volume by clip name.
                curAudioClip[i].name = curSoundsNames[i];
            }
        
            pOutAudioClipsDict.Add(curAudioSource, curAudioClip);
        }
        return returnDict;
    }

    /// <summary>
    /// A leading star means the rest is a full resource path. For example, "*Shared/click" gives
    /// "Shared/click", while prefix "Sounds/" with name "hit" gives "Sounds/hit". An empty name
    /// gives the prefix alone.
    /// </summary>
    public static string GetProperPathToResourceIncludingStar(string pPathPrefix, string pResourceName)
    {
        //when resulting returningResourceName does not contain anything - default resource will be loaded in such case!

        if (pResourceName.Length > 0 && pResourceName.Substring(0, 1).Equals("*"))
        {
            return pResourceName.Remove(0, 1);
        }
        else
        {
            return pPathPrefix + pResourceName;
        }
    }

    #endregion

    #region METHODS - public

    /// <summary>
    /// Returns false when the dictionary is null or the type is unknown. It does not check the
    /// clips dictionary or the global sound switch.
    /// </summary>
    public bool SetAudioSourceParams(Dictionary<string, AudioSource> pAudioSourcesDict, string pSoundTypeName, bool pLoop)
    {
        if (pAudioSourcesDict == null)
        {
            return false;
        }

        if (!pAudioSourcesDict.ContainsKey(pSoundTypeName))
        {
            return false;
        }

        AudioSource audioSource = (AudioSource)pAudioSourcesDict[pSoundTypeName];

        audioSource.loop = pLoop;

        return true;
    }

    /// <summary>
    /// While sounds are globally off, it returns false and changes no mute flags.
    /// </summary>
    public bool MuteAllSounds(Dictionary<string, AudioSource> pAudioSourcesDict, bool pMute)
    {
        if (!GameGlobalVariables.Sounds.SOUNDS_ARE_ON)
        {
            return false;
        }

        if (pAudioSourcesDict == null)
        {
            return false;
        }

        Dictionary<string, AudioSource>.ValueCollection audioSources = pAudioSourcesDict.Values;
        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.mute = pMute;
        }

        return true;
    }

    /// <summary>
    /// Unlike MuteAllSounds, this ignores the global sound switch, so a sound can be muted or
    /// unmuted while sounds are off.
    /// </summary>
    public bool MuteSound(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict, string pSoundTypeName, bool pMute)
    {
        if (pAudioSourcesDict == null)
        {
            return false;
        }

        if (!pAudioSourcesDict.ContainsKey(pSoundTypeName))
        {
            return false;
        }

        AudioSource tempAudioSource = (AudioSource)pAudioSourcesDict[pSoundTypeName];
        
        if (!pAudioClipsDict.ContainsKey(tempAudioSource))
        {
            return false;
        }

        tempAudioSource.mute = pMute;

        return true;
    }

    /// <summary>
    /// Reports true only when sounds are on, the type is registered in both dictionaries and its
    /// source is playing now.
    /// </summary>
    public bool IsPlayingSound(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict, string pSoundTypeName)
    {
        if (!GameGlobalVariables.Sounds.SOUNDS_ARE_ON)
        {
            return false;
        }

        if (pAudioSourcesDict == null)
        {
            return false;
        }

        if (!pAudioSourcesDict.ContainsKey(pSoundTypeName))
        {
            return false;
        }

        AudioSource tempAudioSource = (AudioSource)pAudioSourcesDict[pSoundTypeName];
        
        if (!pAudioClipsDict.ContainsKey(tempAudioSource))
        {
            return false;
        }

        if (!tempAudioSource.isPlaying)
        {
            return false;
        }

        return true;
    }

    public bool PlaySoundIncludingDelay(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict,
        SoundParams pSoundParams,
        int pPercentage)
    {
        //accept only if enough time elapsed since last sound played lately, then invoke another method
        if (Time.time - _timeStampOfDelayedSoundPlayedLately <= GameGlobalVariables.Sounds.DELAY)
        {
            return false;
        }

        if (!RandomizeSoundWithPercentage(pAudioSourcesDict, pAudioClipsDict, pSoundParams, pPercentage))
        {
            return false;
        }

        // The shared timestamp moves only when the roll succeeds and PlaySound actually plays; a
        // failed roll does not restart the wait.
        _timeStampOfDelayedSoundPlayedLately = Time.time;

        return true;
    }

    public bool PlaySoundIncludingDelay(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict,
        SoundParams pSoundParams,
        float pFraction)
    {
        //accept only if enough time elapsed since last sound played lately
        if (Time.time - _timeStampOfDelayedSoundPlayedLately <= GameGlobalVariables.Sounds.DELAY)
        {
            return false;
        }

        if (!RandomizeSoundWithPercentage(pAudioSourcesDict, pAudioClipsDict, pSoundParams, pFraction))
        {
            return false;
        }

        _timeStampOfDelayedSoundPlayedLately = Time.time;

        return true;
    }

    /// <summary>
    /// The order matters. Lookups and the clip choice come first, then volume and loop. Distance
    /// culling and the per-type repeat throttle come before anything plays. The override step runs
    /// after playing because it may stop the source just started. The timestamp is recorded last,
    /// so only successful plays count.
    /// </summary>
    public bool PlaySound(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict,
        SoundParams pSoundParams)
    {
        // AudioListener.pause is set through switchAudioListener, so no sound starts while the
        // listener is paused.
        if (!GameGlobalVariables.Sounds.SOUNDS_ARE_ON || AudioListener.pause)
        {
            return false;
        }

        if (pAudioSourcesDict == null)
        {
            return false;
        }

        if (!pAudioSourcesDict.ContainsKey(pSoundParams.soundType))
        {
            return false;
        }

        AudioSource tempAudioSource = (AudioSource)pAudioSourcesDict[pSoundParams.soundType];

        if (!pAudioClipsDict.ContainsKey(tempAudioSource))
        {
            return false;
        }

        // This checks the registered source only; a standalone copy created below is not seen
        // here.
        if (pSoundParams.omitWhenAlreadyPlaying)
        {
            if (tempAudioSource.isPlaying)
            {
                return false;
            }
        }

        AudioClip[] tempAudioClip = pAudioClipsDict[tempAudioSource];
        int pickSoundIndex;
        if (pSoundParams.forceSoundIndex >= 0)
        {
            pickSoundIndex = pSoundParams.forceSoundIndex;
        }
        else
        {
            // The integer Range excludes its upper bound, so with 4 clips the pick is 0 to 3.
            pickSoundIndex = Random.Range(0, tempAudioClip.Length);
        }

        if (tempAudioClip.Length == 0)
        {
            return false;
        }

        // A forced index past the end is clamped. For example, forceSoundIndex 5 with 3 clips
        // plays index 2.
        if (tempAudioClip.Length <= pickSoundIndex)
        {
            pickSoundIndex = tempAudioClip.Length - 1; //may happen when one or more audio files were NOT FOUND at beginning of the game
        }

        if (pickSoundIndex < 0)
        {
            return false; //could have happened when audio file was NOT FOUND at beginning of the game
        }

        AudioClip tempAudioToPlay;

        // Null entries stand for clips that failed to load in
        // CreateAudioSourcesDictAccordingSoundsDict.
        if (tempAudioClip[pickSoundIndex] != null)
        {
            tempAudioToPlay = (AudioClip)tempAudioClip[pickSoundIndex];
        }
        else
        {
            //could happen when override system (supporting override feature) will be used and some of supported sound audio files wasnt FOUND in game assets                            
            return false;
        }

        if (soundsXMLConfigController != null)
        {
            // The clip name set at load time selects the volume entry, and it is applied to the
            // registered source before any standalone copy is made.
            soundsXMLConfigController.adjustVolumeOfSound(ref tempAudioSource, tempAudioToPlay.name);
        }
        else
        {
            SoundsXMLConfigController.AdjustVolumeOfSound(tempAudioSource, tempAudioToPlay.name);
        }

        tempAudioSource.loop = pSoundParams.loop;

        if (_gridControl == null)
        {
            _gridControl = GridControl.getInstance();
        }

        // Looping sounds skip distance culling and keep their previous priority.
        if ((_gridControl != null) && !pSoundParams.loop)
        {
            // The distance is measured from the root object that owns the source to the player. A
            // lower AudioSource priority means more important, so nearer sounds win. For example,
            // 12.7 units gives priority 12.
            float distanceBetweenSourceAndListener = (tempAudioSource.transform.root.position - _gridControl.player.transform.position).magnitude;
            tempAudioSource.priority = (int)distanceBetweenSourceAndListener;
            // Culled sounds return before the timestamp is written, so they do not block the next
            // request of the same type. Volume and loop have already been changed on the source.
            if (distanceBetweenSourceAndListener >= tempAudioSource.maxDistance)
            {
                //do not play if audio source is too far from listener
                return false;
            }
        }

        float latestSoundTimeStamp;
        bool isLatestTimeStampExisting = false;
        if (_latestSoundsTimeStamps.TryGetValue(pSoundParams.soundType, out latestSoundTimeStamp))
        {
            float curlatestSoundTimeStampSubstraction = Time.time - latestSoundTimeStamp;

            // Example: minDelayForSameSoundType 0.1 and a last play at 5.00 reject a call at 5.08
            // and allow one at 5.11.
            if (curlatestSoundTimeStampSubstraction <= pSoundParams.minDelayForSameSoundType)
            {
                return false;
            }
            else
            {
                isLatestTimeStampExisting = true;
            }
        }

        AudioSource internalAudioSourceReference;
        // A standalone object lets the sound keep its position and settings even if the original
        // owner moves or is destroyed. The object is placed at the owner's root and receives the
        // source's settings, then gets a SoundAutoDestroyControl component.
        if (pSoundParams.createStandaloneGO)
        {
            //Standalone Game Object Creation
            GameObject soundObject = new GameObject("SoundObjectFromRootID_" + tempAudioSource.transform.root.GetInstanceID().ToString());
            AudioSource newAudioSource = soundObject.AddComponent<AudioSource>();

            soundObject.transform.position = tempAudioSource.transform.root.position;
            SoundsXMLConfigController.AssignParamsFromAudioSourceToAnotherAudioSource(tempAudioSource, newAudioSource);

            soundObject.AddComponent<SoundAutoDestroyControl>();

            //transfer control of the instantiated audio source to other method
            internalAudioSourceReference = newAudioSource;
        }
        else
        {
            internalAudioSourceReference = tempAudioSource;
        }

        // This flag is only ever set to true here; passing false leaves whatever value the source
        // already has.
        if (pSoundParams.ignoreListenerVolume)
        {
            internalAudioSourceReference.ignoreListenerVolume = true;
        }

        // Without generateNewAudioSource, Play restarts the source with the new clip and cuts off
        // any clip already playing. With it, a busy source layers the clip through PlayOneShot.
        if (!pSoundParams.generateNewAudioSource)
        {
            internalAudioSourceReference.clip = tempAudioToPlay;
            internalAudioSourceReference.Play();
        }
        else
        {
            if (internalAudioSourceReference.isPlaying)
            {
                internalAudioSourceReference.PlayOneShot(tempAudioToPlay);
            }
            else
            {
                internalAudioSourceReference.clip = tempAudioToPlay;
                internalAudioSourceReference.Play();
            }
        }

        //overriding
        if (_IS_OVERRIDE_SYSTEM_ENABLED && pSoundParams.isForOverride)
        {
            // soundTitle must be one of the keys from initOverrideSystemDict, or this indexer
            // throws.
            Dictionary<int, AudioSource> sourceSet = _overrideAudioSources[pSoundParams.soundTitle];
            // Each priority keeps the first source registered for it. A slot is only replaced when
            // Unity reports the old source as destroyed (== null).
            if (!sourceSet.ContainsKey(pSoundParams.prio))
            {
                sourceSet.Add(pSoundParams.prio, internalAudioSourceReference);
            }
            else
            {
                if (sourceSet[pSoundParams.prio] == null)
                {
                    sourceSet[pSoundParams.prio] = internalAudioSourceReference;
                }
            }

            //check higher prio sound's assigned audiosource, if playing then stopped immidiately
            AudioSource curAudioSource;
            bool isHighestPrioSoundPlaying = false;
            // Only priority 0 can override others. Sounds of equal or lower rank never stop each
            // other.
            if (sourceSet.ContainsKey(0) && sourceSet[0] != null && sourceSet[0].isPlaying)
            {
                isHighestPrioSoundPlaying = true;
            }

            bool isCurrentSoundPlaying = false;
            foreach (int key in sourceSet.Keys)
            {
                curAudioSource = sourceSet[key];
                if (curAudioSource == null)
                {
                    continue;
                }

                // While the priority 0 source plays, every source with a higher key is stopped,
                // including the one just started if it has such a key. In that case the call
                // returns false and no timestamp is recorded.
                if (key > 0 && isHighestPrioSoundPlaying)
                {
                    curAudioSource.Stop();

                    //evaluate if the audio source is the same as its sound would be blocked from playing, so to return false instead of true
                    if (internalAudioSourceReference == curAudioSource)
                    {
                        isCurrentSoundPlaying = true;
                    }
                }
            }

            if (isCurrentSoundPlaying)
            {
                return false;
            }
        }

        // Only plays that pass every check reach this point, so a rejected call never resets the
        // per-type delay.
        if (!isLatestTimeStampExisting)
        {
            _latestSoundsTimeStamps.Add(pSoundParams.soundType, Time.time);
        }
        else
        {
            _latestSoundsTimeStamps[pSoundParams.soundType] = Time.time;
        }

        return true;
    }

    /// <summary>
    /// Wraps its arguments into SoundParams and forwards them; behaviour is identical to the struct
    /// overload.
    /// </summary>
    [System.Obsolete("Use PlaySound method with struct param instead!")]
    public bool PlaySound(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict,
        string pSoundTypeName, int pForceSoundIndex = -1,
        bool pLoop = false,
        bool pGenerateNewAudioSource  = false,
        bool pOmitWhenAlreadyPlaying = false,
        bool pCreateStandaloneGO = false, bool pIgnoreListenerVolume = false)
    {
        SoundParams sp = new SoundParams(pSoundTypeName, pForceSoundIndex,
                                        pLoop, pGenerateNewAudioSource, pOmitWhenAlreadyPlaying,
                                        pCreateStandaloneGO, pIgnoreListenerVolume);
        return PlaySound(pAudioSourcesDict, pAudioClipsDict, sp);
    }
    
    /// <summary>
    /// The percentage is clamped to 0..100 and compared with an integer roll from Range(0, 99),
    /// which yields 0 to 98. For example, 30 plays on rolls 0 to 29. A value of 0 never plays.
    /// </summary>
    public bool RandomizeSoundWithPercentage(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict,
        SoundParams pSoundParams, int pPercentage)
    {
        //do a check first
        if (pPercentage > 100)
        {
            pPercentage = 100;
        }
        else if (pPercentage < 0)
        {
            pPercentage = 0;
        }

        //flip coin, heads == play sound!
        int curGeneratedUpTo100Value = UnityEngine.Random.Range(0, 99);
        if (curGeneratedUpTo100Value < pPercentage)
        {
            return PlaySound(pAudioSourcesDict, pAudioClipsDict, pSoundParams);
        }

        return false;
    }

    /// <summary>
    /// The fraction is clamped to 0..1 and compared with a float roll in 0 to 0.99. For example,
    /// 0.25 plays when the roll is below 0.25.
    /// </summary>
    public bool RandomizeSoundWithPercentage(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict,
        SoundParams pSoundParams, float pFraction)
    {
        //do a check first
        if (pFraction > 1f)
        {
            pFraction = 1f;
        }
        else if (pFraction < 0f)
        {
            pFraction = 0f;
        }

        //flip coin, heads == play sound!
        float curFractionValue = UnityEngine.Random.Range(0f, 0.99f);
        if (curFractionValue < pFraction)
        {
            return PlaySound(pAudioSourcesDict, pAudioClipsDict, pSoundParams);
        }

        return false;
    }

    /// <summary>
    /// Builds SoundParams with a random clip index (-1) and other fields defaulted, then uses the
    /// same roll as the integer overload.
    /// </summary>
    [System.Obsolete("Use RandomizeSoundWithPercentage method with struct param instead!")]
    public bool RandomizeSoundWithPercentage(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict,
        string pSoundTypeName, int pPercentage, bool pLoop = false, bool pGenerateNewAudioSource = false,
        bool pOmitWhenAlreadyPlaying = false)
    {
        //do a check first
        if (pPercentage > 100)
        {
            pPercentage = 100;
        }
        else if (pPercentage < 0)
        {
            pPercentage = 0;
        }

        //flip coin, heads == play sound!
        int curGeneratedUpTo100Value = UnityEngine.Random.Range(0, 99);
        if (curGeneratedUpTo100Value < pPercentage)
        {
            SoundParams sp = new SoundParams(pSoundTypeName, -1, pLoop, pGenerateNewAudioSource, pOmitWhenAlreadyPlaying);
            return PlaySound(pAudioSourcesDict, pAudioClipsDict, sp);
        }

        return false;
    }

    /// <summary>
    /// Returns true only if the registered source was playing and was stopped. Standalone copies
    /// made by PlaySound are separate sources and are not stopped here.
    /// </summary>
    public bool StopSound(Dictionary<string, AudioSource> pAudioSourcesDict, Dictionary<AudioSource, AudioClip[]> pAudioClipsDict, string pSoundTypeName)
    {
        if (!GameGlobalVariables.Sounds.SOUNDS_ARE_ON)
        {
            return false;
        }

        if (pAudioSourcesDict == null)
        {
            return false;
        }

        if (!pAudioSourcesDict.ContainsKey(pSoundTypeName))
        {
            return false;
        }

        AudioSource tempAudioSource = (AudioSource)pAudioSourcesDict[pSoundTypeName];
        
        if (!pAudioClipsDict.ContainsKey(tempAudioSource))
        {
            return false;
        }

        if (tempAudioSource.isPlaying)
        {
            tempAudioSource.Stop();
            return true;
        }

        return false;
    }

    #endregion

    #region METHODS - static

    /// <summary>
    /// true resumes the listener and false pauses all audio; PlaySound also refuses to start sounds
    /// while it is paused.
    /// </summary>
    public static void switchAudioListener(bool pSwitchFlag)
    {
        AudioListener.pause = !pSwitchFlag;
    }

    public static void SetSoundsVolume(float volume)
    {
        // Since the factor is 1, the value passes through unchanged: 0.6 sets the listener volume
        // to 0.6.
        AudioListener.volume = SOUNDS_FX_VOLUME_FACTOR * volume;
    }

    #endregion

    #region METHODS - poco

    /// <summary>
    /// Clearing the shared static tables lets the next getInstance rebuild the override table
    /// without duplicate key errors, and drops references to sources that belonged to the old
    /// scene.
    /// </summary>
    void OnDestroy()
    {
        if (_latestSoundsTimeStamps != null)
        {
            _latestSoundsTimeStamps.Clear();
        }

        if (_overrideAudioSources != null)
        {
            _overrideAudioSources.Clear();
        }
    }

    #endregion
}
