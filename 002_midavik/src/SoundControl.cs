/*
 * Plays the game's sound effects through AudioSources that sit as named children of the player's
 * SoundObject. getInstance finds the component lazily and caches it. On Start, each child
 * AudioSource named in the name table gets top priority and a clip loaded from Resources under
 * Sounds/, and the random-choice clip arrays are filled. Callers then ask playSound for an effect
 * by a short string name. Many names map to one source, whose volume SoundsXMLConfigController
 * adjusts before it plays; a few start coroutines or repeating invokes that chain timed follow-up
 * sounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a script control for playing sound clips.
/// Attach it to game object which has audio clip components.
/// </summary>
public class SoundControl : MonoBehaviour
{
    //MUSIC
    public StreamSoundController streamSoundController;

    //SOUNDS
    private bool _isEnergyLowSoundPlaying;
    /// <summary>
    /// These public sources are set outside this class; secureInitAllNeededSounds works on the
    /// SoundObject's children found by name, so a field and a child must be the same object for
    /// that field's clip to be filled there.
    /// </summary>
    public AudioSource soundClick;
    public AudioSource soundError;
    public AudioSource soundPutMine;
    public AudioSource soundWin;
    public AudioSource soundLoose;

    /// <summary>
    /// Filled at runtime by loadAmbienceSounds, which replaces the whole array on each call.
    /// </summary>
    [HideInInspector]
    public AudioClip[] randomAmbienceSounds;

    /// <summary>
    /// Ambience clips are played with PlayOneShot, so several random picks can overlap; sound_atmo
    /// with stop true halts this source.
    /// </summary>
    public AudioSource soundRandomAmbience;

    public AudioSource soundTriggerStart;

    /// <summary>
    /// Overwritten at Start with three clips from Sounds/Player; an entry is null when Resources
    /// cannot find its clip.
    /// </summary>
    public AudioClip[] comboSounds;

    /// <summary>
    /// Shared by the fire and crystal shot cases, which pick a random clip from fireSounds or
    /// crystalSounds and play it as a one-shot on this source.
    /// </summary>
    public AudioSource soundFireShort;

    public AudioClip[] fireSounds;
    
    public AudioSource soundWindShort;
    public AudioSource soundSwitchToFire;
    public AudioSource soundSwitchToWind;
    public AudioSource soundSwitchToWater;
    public AudioSource soundSwitchToEarth;
    public AudioSource soundShieldActive;
    public AudioSource soundPickUp;
    /// <summary>
    /// Replayed by playAlarmSound on a repeating invoke, four times per energyAlarm request.
    /// </summary>
    public AudioSource soundEnergyAlarm;
    /// <summary>
    /// Started together with the three-part alert coroutine for energyLow, stopped by energyLow
    /// with stop true, and also stopped when levelLost is requested.
    /// </summary>
    public AudioSource soundEnergyLow;
    public AudioSource soundTimeBonusUp;
    public AudioSource soundRevive;
    public AudioSource soundMessage;
    /// <summary>
    /// txtLoop starts this only when it is not already playing, and stops it when stop is true.
    /// </summary>
    public AudioSource soundTextLoop;
    public AudioSource soundButtonPlay;
    public AudioSource soundButtonEnter;
    public AudioSource soundButtonX;
    public AudioSource soundButtonPopupLeft;
    public AudioSource soundButtonPopupRight;
    public AudioSource soundButtonLocked;
    public AudioSource soundMessageClose;
    public AudioSource soundTutorialAssault;

    public AudioSource soundTutorialUfoFly;
    public AudioSource soundLootBorn;

    public AudioClip[] soundHitShieldArray;
    /// <summary>
    /// Plays soundHitShieldArray clips as one-shots; at Start that array is reset to two clips from
    /// Sounds/Shield.
    /// </summary>
    public AudioSource soundHitShield;

    public AudioSource soundCrystalPickUp;

    public AudioClip[] crystalSounds;

    public AudioSource soundThrowObject;
    public AudioSource soundShootWater;
    public AudioSource soundShootFire;
    public AudioSource soundShootCrystal;
    public AudioSource soundEarthEffect;
    /// <summary>
    /// Not restarted while already playing, so repeated laser hits do not stack.
    /// </summary>
    public AudioSource soundHitByLaserTrap;
    public AudioSource soundHitBang;
    public AudioSource soundHitStun;

    /// <summary>
    /// Counts alarm plays in the current energyAlarm run; each request resets it to 0 and
    /// playAlarmSound stops the run at four.
    /// </summary>
    private int alarmPlayedTimes = 0;

    public AudioClip[] deActiveShieldSounds;

    /// <summary>
    /// Takes the stop flag of sound_atmo; setting it true also stops the ambience source at that
    /// moment.
    /// </summary>
    private bool _lockAmbientSounds;

    /// <summary>
    /// Cached at Start; playLowEnergySound does nothing while this is null.
    /// </summary>
    private GridControl _gridControl;

    /// <summary>
    /// Maps child object names under SoundObject to clip paths that get the Sounds/ prefix before
    /// Resources.Load; for example SoundWin loads Sounds/Resoult/missionComplete_01. A zero-length
    /// path leaves that source's clip as it is but still sets its priority.
    /// </summary>
    private readonly Dictionary<string, string> audioSourcesAndClipsDict = new Dictionary<string, string>()
    {
        { "SoundButtonEnter", "Buttons/Enter_Buttons" },
        { "SoundButtonLocked", "Buttons/Locked" },
        { "SoundButtonPlay", "Buttons/Play_Buttons" },
        { "SoundButtonPopupLeft", "Buttons/PU_Left_Buttons" },
        { "SoundButtonPopupRight", "Buttons/PU_Right_Buttons" },
        { "SoundButtonX", "Buttons/X_Buttons" },
        { "SoundClick", ""},
        { "SoundCrystalPickup", "EnergySounds/crystal-pickup" },
        { "SoundEarthEffect", "Weapons/earth_shot" },
        { "SoundEnergyAlarm", "EnergySounds/alert" },
        { "SoundEnergyLootBorn", "" },
        { "SoundEnergyLow", "EnergySounds/energy-warning-redlight-loop" },
        { "SoundEnergyPickup", "EnergySounds/energy-pickup" },
        { "SoundError", "wrongMove_01" },
        { "SoundFireShort", "" },
        { "SoundHitBang", "Player/hit_player_bang" },
        { "SoundHitByLaserTrap", "Player/hit_player_lasertrap" },
        { "SoundHitShield", "Player/hit_player_shield1" },
        { "SoundHitStun", "Player/hit_player_stun" },
        { "SoundLoose", "Resoult/missionFailure_01" },
        { "SoundMessage", "Triggers/message-headquarter" },
        { "SoundMessageClose", "Triggers/Message-Close" },
        { "SoundPutMine", "Mines/drop-mine" },
        { "SoundRandomAmbience", "" },
        { "SoundRevive", "ReviveAndTimeBonusUp/revive" },
        { "SoundRolloverButton", "Buttons/main-navi-buttons" },
        { "SoundShieldActive", "" },
        { "SoundShootCrystal", "Weapons/crystal_shot1" },
        { "SoundShootFire", "Weapons/shoot-fire-short-random1" },
        { "SoundShootWater", "Weapons/water_shot" },
        { "SoundSwicthToEarth", "ElementsButtons/change-element-earth" },
        { "SoundSwicthToFire", "ElementsButtons/change-element-fire" },
        { "SoundSwicthToWater", "ElementsButtons/change-element-water" },
        { "SoundSwicthToWind", "ElementsButtons/change-element-wind" },
        { "SoundTextLoop", "Triggers/tutorial-text-loop2" },
        { "SoundThrowObject", "Weapons/wind_throw" },
        { "SoundTimeBonusUp", "ReviveAndTimeBonusUp/time-bonus-up" },
        { "SoundTPPickup", "EnergySounds/tp-pickup" },
        { "SoundTriggerTaskStart", "Triggers/Message-PopUP" },
        { "SoundTutorialAssault", "Tutorial/assault" },
        { "SoundTutorialUfoFly", "Tutorial/ufo-fly" },
        { "SoundWin", "Resoult/missionComplete_01" },
        { "SoundWindShort", "Weapons/water_shot" },
    };

    /// <summary>
    /// Cached singleton; stays null until getInstance finds a player, and Clean resets it.
    /// </summary>
    private static SoundControl _meInstance;

    /// <summary>
    /// Returns null while no player exists, so callers must check; once found, later calls return
    /// the cached instance without touching streamSoundController.
    /// </summary>
    public static SoundControl getInstance()
    {
        if (_meInstance == null)
        {
            GameObject player = Main.GetPlayer();
            if (player)
            {
                // Requires the player to have a child named SoundObject that carries this
                // component.
                _meInstance = player.transform.Find("SoundObject").GetComponent<SoundControl>();

                _meInstance.streamSoundController = new StreamSoundController();
            }
        }

        return _meInstance;
    }

    /// <summary>
    /// Reports whether the singleton is cached, without triggering the lookup that getInstance
    /// does.
    /// </summary>
    public static Boolean InstanceExists()
    {
        return _meInstance != null;
    }

    /// <summary>
    /// Runs once from Start. For each table name it finds that child of the player's SoundObject
    /// and skips it when the child or its AudioSource is missing. It sets priority 0, the highest
    /// in Unity, and assigns the clip loaded from Sounds/ plus the path when the load succeeds.
    /// </summary>
    private void secureInitAllNeededSounds()
    {
        // Looks the player up again instead of using this object's transform, so Main.GetPlayer
        // must return the player when Start runs.
        GameObject lSoundObject = Main.GetPlayer().transform.Find("SoundObject").gameObject;

        foreach (string lKey in audioSourcesAndClipsDict.Keys)
        {
            Transform lTransform = lSoundObject.transform.Find(lKey);
            if (lTransform == null)
            {
                continue;
            }

            GameObject lSoundGameObject = lTransform.gameObject;
            AudioSource lAudioSource = lSoundGameObject.GetComponent<AudioSource>();
            if (lAudioSource == null)
            {
                continue;
            }

            // Priority is set before the path checks, so sources with an empty path or a failed
            // load still get top priority.
            lAudioSource.priority = 0;
            String lSoundPath = audioSourcesAndClipsDict[lKey];
            if (lSoundPath.Length == 0)
            {
                continue;
            }

            string lSoundPathToResource = "Sounds/" + lSoundPath;

            // A missing resource gives null, and the source keeps its existing clip.
            AudioClip lAudioClip = (AudioClip)Resources.Load(lSoundPathToResource, typeof(AudioClip));
            if (lAudioClip == null)
            {
                continue;
            }
            lAudioSource.clip = lAudioClip;
        }

        // Each array is rebuilt from fixed paths and holds null where a resource is missing;
        // playSound later picks from these arrays by random index.
        comboSounds = new AudioClip[]
            {
                Resources.Load("Sounds/Player/bonus-combo") as AudioClip, 
                Resources.Load("Sounds/Player/bonus-efficiency") as AudioClip,
                Resources.Load("Sounds/Player/bonus-highscore") as AudioClip
            };

        fireSounds = new AudioClip[]
            {
                Resources.Load("Sounds/Weapons/shoot-fire-short-random1") as AudioClip, 
                Resources.Load("Sounds/Weapons/shoot-fire-short-random2") as AudioClip
            };

        crystalSounds = new AudioClip[]
            {
                Resources.Load("Sounds/Weapons/crystal_shot1") as AudioClip, 
                Resources.Load("Sounds/Weapons/crystal_shot2") as AudioClip
            };

        soundHitShieldArray = new AudioClip[] {
            Resources.Load("Sounds/Shield/hit_player_shield1") as AudioClip,
            Resources.Load("Sounds/Shield/hit_player_shield2") as AudioClip
        };
    }

    // Use this for initialization
    void Start()
    {
        _lockAmbientSounds = false;
        // playSoundFromExactAudioSource still passes this source through
        // SoundsXMLConfigController.AdjustVolumeOfSound before each play.
        soundError.volume = 0.2f;

        // playLowEnergySound checks this reference, so the low-energy alert stays silent while it
        // is null.
        _gridControl = GridControl.getInstance();

        secureInitAllNeededSounds();
    }

    public void loadAmbienceSounds(string pathToAmbienceSounds)
    {
        // Loads every asset under the given Resources path and keeps one slot per loaded object,
        // so non-AudioClip assets leave null slots; for example two clips and one texture give
        // three slots, one of them null.
        UnityEngine.Object[] lAmbienceSounds = Resources.LoadAll(pathToAmbienceSounds);
        randomAmbienceSounds = new AudioClip[lAmbienceSounds.Length];
        
        for (int lIndex = 0; lIndex < lAmbienceSounds.Length; lIndex++)
        {
            if (lAmbienceSounds[lIndex] is AudioClip)
            {
                randomAmbienceSounds[lIndex] = (AudioClip)lAmbienceSounds[lIndex];
            }
        }
    }

    public void setSoundEnergyUp(AudioClip pSound = null)
    {
    }

    /// <summary>
    /// With sounds off, only calls with stop true get through, so loops can still be silenced.
    /// Unknown names do nothing. Any exception inside the switch is swallowed, so a missing clip or
    /// an empty array ends the call quietly.
    /// </summary>
    public void playSound(string soundName, bool stop = false)
    {
        if (!GameGlobalVariables.Sounds.SOUNDS_ARE_ON && !stop)
        {
            return;
        }

        int lIndex = 0;

        try
        {
            switch (soundName)
            {
                //Player
                case "hitShield":
                    // Integer Random.Range excludes its upper bound, so two clips give index 0 or
                    // 1; PlayOneShot lets hits overlap and leaves the source's clip unchanged.
                    lIndex = UnityEngine.Random.Range(0, soundHitShieldArray.Length);
                    SoundsXMLConfigController.AdjustVolumeOfSound(soundHitShield, soundHitShieldArray[lIndex].name);
                    soundHitShield.PlayOneShot(soundHitShieldArray[lIndex]);
                    break;
                case "combo":
                    break;
                case "efficiency":
                    break;
                case "highscore":
                    break;
                case "putMine":
                    playSoundFromExactAudioSource(soundPutMine, soundName);
                    break;
                case "click":
                    playSoundFromExactAudioSource(soundClick, soundName);
                    break;
                case "error":
                    // Skipped while already playing, so repeated errors do not restart the clip.
                    if (!soundError.isPlaying)
                    {
                        playSoundFromExactAudioSource(soundError, soundName);
                    }
                    break;
                case "win":
                    playSoundFromExactAudioSource(soundWin, soundName);
                    // The follow-up waits for the win clip's full length before it plays on the
                    // same source; for a 3.2 s clip it starts 3.2 s later.
                    StartCoroutine("additionalSoundAfterWinSound", soundWin.clip.length);
                    break;
                case "levelLost":
                    // Only when a clip is assigned: the low-energy loop stops at once, and the
                    // loss clip starts 1.5 s later in the coroutine.
                    if (soundLoose.clip != null)
                    {
                        SoundsXMLConfigController.AdjustVolumeOfSound(soundLoose, soundLoose.clip.name);
                        soundEnergyLow.Stop();
                        StartCoroutine("waitBeforePlayingLooseSound", 1.5f);
                    }
                    break;
                case "deactivateAllHybrids":
                    break;
                case "soundRandomAmbience":
                    lIndex = UnityEngine.Random.Range(0, randomAmbienceSounds.Length);
                    SoundsXMLConfigController.AdjustVolumeOfSound(soundRandomAmbience, randomAmbienceSounds[lIndex].name);
                    soundRandomAmbience.PlayOneShot(randomAmbienceSounds[lIndex]);
                    break;
                //PLAYER SOUNDS
                case "soundShootCrystal":
                    lIndex = UnityEngine.Random.Range(0, crystalSounds.Length);
                    // Crystal shots play through soundFireShort, with volume adjusted by the
                    // chosen clip's name.
                    SoundsXMLConfigController.AdjustVolumeOfSound(soundFireShort, crystalSounds[lIndex].name);
                    soundFireShort.PlayOneShot(crystalSounds[lIndex]);
                    break;
                case "soundShootFire":
                    lIndex = UnityEngine.Random.Range(0, fireSounds.Length);
                    SoundsXMLConfigController.AdjustVolumeOfSound(soundFireShort, fireSounds[lIndex].name);
                    soundFireShort.PlayOneShot(fireSounds[lIndex]);
                    break;
                case "soundShootWater":
                    playSoundFromExactAudioSource(soundShootWater, soundName);
                    break;
                case "soundThrowObject":
                    playSoundFromExactAudioSource(soundThrowObject, soundName);
                    break;
                case "soundEarthEffect":
                    playSoundFromExactAudioSource(soundEarthEffect, soundName);
                    break;
                case "toFire":
                    playSoundFromExactAudioSource(soundSwitchToFire, soundName);
                    break;
                case "toWind":
                    playSoundFromExactAudioSource(soundSwitchToWind, soundName);
                    break;
                case "toWater":
                    playSoundFromExactAudioSource(soundSwitchToWater, soundName);
                    break;
                case "toEarth":
                    playSoundFromExactAudioSource(soundSwitchToEarth, soundName);
                    break;
                case "energyLow":
                    // Start path: nothing happens while the alert flag is set, so repeated calls
                    // within one run of about 4.5 s do not stack. StartCoroutine runs the
                    // coroutine up to its first yield, so the flag is already set on return.
                    if (!stop)
                    {
                        if (!_isEnergyLowSoundPlaying)
                        {
                            StartCoroutine("waitBeforePlayingNextAlertSound", 1.5f);
                            playSoundFromExactAudioSource(soundEnergyLow, soundName);
                        }
                    }
                    else
                    {
                        // Stop path: halts the coroutine by name and clears its flag, because a
                        // stopped coroutine never reaches the line that resets the flag.
                        if (_isEnergyLowSoundPlaying)
                        {
                            StopCoroutine("waitBeforePlayingNextAlertSound");
                            _isEnergyLowSoundPlaying = false;
                        }

                        if (soundEnergyLow.clip != null && soundEnergyLow.isPlaying)
                        {
                            soundEnergyLow.Stop();
                        }
                    }
                    break;
                case "energyUp":
                    break;
                case "energyAlarm":
                    alarmPlayedTimes = 0;
                    // Repeats at intervals of the clip's length, starting now; playAlarmSound
                    // stops the repetition itself.
                    InvokeRepeating("playAlarmSound", 0f, soundEnergyAlarm.clip.length);
                    break;
                case "energyPickUp":
                    playSoundFromExactAudioSource(soundPickUp, soundName);
                    break;
                case "energyDown":
                    break;
                case "bonusTimeUp":
                    playSoundFromExactAudioSource(soundTimeBonusUp, soundName);
                    break;
                case "revive":
                    playSoundFromExactAudioSource(soundRevive, soundName);
                    break;
                case "msg":
                    playSoundFromExactAudioSource(soundMessage, soundName);
                    break;
                case "msgClose":
                    playSoundFromExactAudioSource(soundMessageClose, soundName);
                    break;
                case "txtLoop":
                    if (!stop)
                    {
                        if (!soundTextLoop.isPlaying)
                        {
                            playSoundFromExactAudioSource(soundTextLoop, soundName);
                        }
                    }
                    else
                    {
                        if (soundTextLoop.isPlaying)
                        {
                            soundTextLoop.Stop();
                        }
                    }
                    break;
                case "btnPlay":
                    playSoundFromExactAudioSource(soundButtonPlay, soundName);
                    break;
                case "btnEnter":
                    playSoundFromExactAudioSource(soundButtonEnter, soundName);
                    break;
                case "btnX":
                    playSoundFromExactAudioSource(soundButtonX, soundName);
                    break;
                case "btnPipupLeft":
                    playSoundFromExactAudioSource(soundButtonPopupLeft, soundName);
                    break;
                case "btnPipupRight":
                    playSoundFromExactAudioSource(soundButtonPopupRight, soundName);
                    break;
                case "btnLocked":
                    playSoundFromExactAudioSource(soundButtonLocked, soundName);
                    break;
                case "tutorial_assault":
                    break;
                case "tutorial_ufo_fly":
                    break;
                case "sound_atmo":
                    // Only stop true stops the ambience source; stop false just clears the lock.
                    _lockAmbientSounds = stop;
                    if (_lockAmbientSounds)
                    {
                        soundRandomAmbience.Stop();
                    }
                    break;
                case "triggerTaskStart":
                    playSoundFromExactAudioSource(soundTriggerStart, soundName);
                    break;
                case "hitByProjectile":
                    break;
                case "hitByMeele":
                    break;
                case "soundHitByLaserTrap":
                    if (soundHitByLaserTrap.isPlaying)
                    {
                        // Returning here leaves playSound without playing or restarting anything.
                        return;
                    }

                    playSoundFromExactAudioSource(soundHitByLaserTrap, soundName);
                    break;
                case "soundHitBang":
                    playSoundFromExactAudioSource(soundHitBang, soundName);
                    break;
                case "soundHitStun":
                    break;
            }
        }
        catch (Exception)
        {
        }
    }
    
    /// <summary>
    /// Plays the source's own clip with Play, which restarts it if it is already playing, after
    /// adjusting volume by the clip's name. With no clip it only logs a warning that names the
    /// requested sound.
    /// </summary>
    private void playSoundFromExactAudioSource(AudioSource pAudioSource, string pSoundSwitchName, float pAfterDelay = 0f)
    {
        if (pAudioSource.clip != null)
        {
            SoundsXMLConfigController.AdjustVolumeOfSound(pAudioSource, pAudioSource.clip.name);
            pAudioSource.Play();
        }
        else
        {
            GFTools.FDebugLog("Warning -> No clip in audioSource for name: " + pSoundSwitchName);
        }
    }
    

    /// <summary>
    /// Waits the delay (1.5 s from levelLost), plays the loss clip and waits for its length. Then,
    /// if the follow-up clip loads, it applies that clip's configured volume and min/max distance
    /// to soundLoose and plays it as a one-shot.
    /// </summary>
    IEnumerator waitBeforePlayingLooseSound(float delay)
    {
        yield return new WaitForSeconds(delay);
        soundLoose.Play();
        yield return new WaitForSeconds(soundLoose.clip.length);

        AudioClip additionalSound = Resources.Load("Sounds/Resoult/mission-failure_add") as AudioClip;
        if (additionalSound != null)
        {
            SoundsXMLConfigController.SoundStruct lSoundStruct = SoundsXMLConfigController.GetMySoundStruct(additionalSound.name);
            soundLoose.volume = lSoundStruct.volume;
            soundLoose.minDistance = lSoundStruct.min;
            soundLoose.maxDistance = lSoundStruct.max;

            soundLoose.PlayOneShot(additionalSound);
        }
    }

    /// <summary>
    /// Plays the player alert three times, 1.5 s apart as called, and keeps the flag true for the
    /// whole run: alerts at 0, 1.5 and 3 s, flag cleared at 4.5 s.
    /// </summary>
    IEnumerator waitBeforePlayingNextAlertSound(float delay)
    {
        _isEnergyLowSoundPlaying = true;
        playLowEnergySound();
        yield return new WaitForSeconds(delay);
        playLowEnergySound();
        yield return new WaitForSeconds(delay);
        playLowEnergySound();
        yield return new WaitForSeconds(delay);

        _isEnergyLowSoundPlaying = false;
    }

    /// <summary>
    /// Routes the alert through the grid's playerUnisexSoundControl; skipped while _gridControl or
    /// its soundControl is null.
    /// </summary>
    private void playLowEnergySound()
    {
        if(_gridControl != null && _gridControl.soundControl != null)
        {
            _gridControl.playerUnisexSoundControl.playSound(SoundParams.getDefaultWithSoundType("PlayerLowEnergyAlert"));
        }
    }

    /// <summary>
    /// Waits the delay passed by the win case, then applies the follow-up clip's configured volume
    /// and min/max distance to soundWin and plays it as a one-shot.
    /// </summary>
    IEnumerator additionalSoundAfterWinSound(float delay)
    {
        yield return new WaitForSeconds(delay);

        AudioClip additionalSound = Resources.Load("Sounds/Resoult/mission-complete_add") as AudioClip;

        SoundsXMLConfigController.SoundStruct lSoundStruct = SoundsXMLConfigController.GetMySoundStruct(additionalSound.name);
        soundWin.volume = lSoundStruct.volume;
        soundWin.minDistance = lSoundStruct.min;
        soundWin.maxDistance = lSoundStruct.max;

        soundWin.PlayOneShot(additionalSound);
    }

    /// <summary>
    /// Called repeatedly after energyAlarm: calls with counts 0 to 3 play the alarm clip, and the
    /// fifth call cancels the repetition. For a 2 s clip it plays at 0, 2, 4 and 6 s and stops at 8
    /// s.
    /// </summary>
    private void playAlarmSound()
    {
        if (alarmPlayedTimes >= 4)
        {
            CancelInvoke("playAlarmSound");
        }
        else
        {
            SoundsXMLConfigController.SoundStruct lSoundStruct = SoundsXMLConfigController.GetMySoundStruct(soundEnergyAlarm.clip.name);
            soundEnergyAlarm.volume = lSoundStruct.volume;
            soundEnergyAlarm.minDistance = lSoundStruct.min;
            soundEnergyAlarm.maxDistance = lSoundStruct.max;

            soundEnergyAlarm.PlayOneShot(soundEnergyAlarm.clip);
            alarmPlayedTimes++;
        }
    }

    /// <summary>
    /// This Function is invoked when some script component which uses the sound manager 
    /// wants to destroy itself but not the sound manager only the component.
    /// </summary>
    public static void Clean()
    {
        // The next getInstance call looks the component up again and gives it a new
        // StreamSoundController.
        _meInstance = null;
    }
}
