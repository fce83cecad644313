/*
 * Holds two sound controllers for one robot: one with its robot type's sounds, one with the sounds
 * shared by all robots. customStart builds both on the robot's object; the type controller is only
 * built when getSoundsOfRobotType knows the robot type of myID. The play and stop methods pass the
 * call to one of the two controllers and return false while it is null, which is the case before
 * customStart, after OnDestroy and, for the type sounds, for types with no entry. playOrStopSound
 * works apart from both controllers, on an AudioSource found by name among the robot's children.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sounds of one robot: the sounds of its type (chosen by the robot type of myID) and the
/// sounds all robots share. customStart builds them once myID is set.
/// </summary>
public class RobotSoundControl : MonoBehaviour
{
    /// <summary>
    /// Read only by customStart, so it must hold the robot's ID before that call.
    /// </summary>
    public int myID;

    /// <summary>
    /// Stays null for robot types without sounds of their own; the "Alt" methods then return false.
    /// </summary>
    private BaseSoundControl _soundControl;
    private BaseSoundControl _commonSoundControl;

    /// <summary>
    /// Builds the audio sources of this robot's sounds; a second call rebuilds them.
    /// </summary>
    public void customStart()
    {
        // Releases the controllers of an earlier call before new ones are made.
        clean();

        Dictionary<string, string[]> lSoundsDict;
        string lResourcesPath;
        // myID is first turned into its robot type, so every variant of a type gets that type's
        // sounds.
        if (getSoundsOfRobotType(GameElements.getRobotTypeID(myID), out lSoundsDict, out lResourcesPath))
            _soundControl = new BaseSoundControl(gameObject, lSoundsDict, lResourcesPath, true);

        // Built for every robot, including one whose type has no sounds of its own.
        _commonSoundControl = new BaseSoundControl(gameObject, SoundNames.ROBOT_COMMON_SOUNDS_DICT, SoundNames.ROBOT_COMMON_SOUNDS_PATH_TO_RES, true);
    }

    public bool playSoundAlt(string pSoundType, int pForceSoundIndex = -1, bool pLoop = false,
                             bool pGenerateNewAudioSource = false, bool pOmitWhenAlreadyPlaying = false,
                             bool pCreateStandaloneGO = false)
    {
        // False means no type sounds are loaded.
        if (_soundControl == null)
            return false;

        return _soundControl.playSound(new SoundParams(pSoundType, pForceSoundIndex, pLoop, pGenerateNewAudioSource,
                                                       pOmitWhenAlreadyPlaying, pCreateStandaloneGO));
    }

    public bool playSoundAlt(SoundParams pSoundParams)
    {
        if (_soundControl == null)
            return false;

        return _soundControl.playSound(pSoundParams);
    }

    public bool stopSoundAlt(string pSoundType)
    {
        if (_soundControl == null)
            return false;

        return _soundControl.stopSound(pSoundType);
    }

    /// <summary>
    /// These methods use the shared robot sounds only.
    /// </summary>
    public bool playRobotCommonSound(string pSoundType, int pForceSoundIndex = -1, bool pLoop = false)
    {
        if (_commonSoundControl == null)
            return false;

        return _commonSoundControl.playSound(new SoundParams(pSoundType, pForceSoundIndex, pLoop));
    }

    public bool playRobotCommonSound(SoundParams pSoundParams)
    {
        if (_commonSoundControl == null)
            return false;

        return _commonSoundControl.playSound(pSoundParams);
    }

    public bool stopRobotCommonSound(string pSoundType)
    {
        if (_commonSoundControl == null)
            return false;

        return _commonSoundControl.stopSound(pSoundType);
    }

    /// <summary>
    /// Plays the common sound with a chance of pPercentage percent.
    /// </summary>
    public bool randomizeRobotCommonSoundWithPercentage(string pSoundType, int pPercentage, bool pLoop)
    {
        if (_commonSoundControl == null)
            return false;

        // The clip index is left to the controller (-1), and pPercentage is passed on as the
        // chance.
        return _commonSoundControl.randomizePlaySoundWithPercentage(new SoundParams(pSoundType, -1, pLoop), pPercentage);
    }

    /// <summary>
    /// Plays (at pVolume) or stops the AudioSource of the child object named pSoundName, e.g. one
    /// of the "Sounds" object that InteractiveEnemy puts under the robot.
    /// </summary>
    public void playOrStopSound(string pSoundName, bool pPlay, float pVolume)
    {
        Transform lSoundTransform = TransformExtension.FindInHierarchyByName(transform, pSoundName);
        // A missing child or a child without AudioSource leaves everything unchanged.
        if (lSoundTransform == null)
            return;

        AudioSource lAudioSource = lSoundTransform.GetComponent<AudioSource>();
        if (lAudioSource == null)
            return;

        if (pPlay)
        {
            // The volume is only set when playing; stopping keeps the last volume.
            lAudioSource.volume = pVolume;
            lAudioSource.Play();
        }
        else
        {
            lAudioSource.Stop();
        }
    }

    /// <summary>
    /// Cleaning here releases the controllers' audio when the robot is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        clean();
    }

    /// <summary>
    /// Both controllers are set to null after Clean, so later play calls return false until
    /// customStart runs again.
    /// </summary>
    private void clean()
    {
        if (_soundControl != null)
            _soundControl.Clean();
        if (_commonSoundControl != null)
            _commonSoundControl.Clean();

        _soundControl = null;
        _commonSoundControl = null;
    }

    /// <summary>
    /// Maps a robot type ID to its sound dictionary and Resources path prefix; returns false with
    /// both outs null for types not listed.
    /// </summary>
    private static bool getSoundsOfRobotType(int pRobotTypeID, out Dictionary<string, string[]> outSoundsDict, out string outResourcesPath)
    {
        switch (pRobotTypeID)
        {
            // Types 2 and 1015 share the ROBOT_01 sounds.
            case 2:
            case 1015:
                outSoundsDict = SoundNames.ROBOT_01_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_01_RESOURCES_PATH_PREFIX;
                return true;
            case 85:
                outSoundsDict = SoundNames.ROBOT_02_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_02_RESOURCES_PATH_PREFIX;
                return true;
            case 19:
                outSoundsDict = SoundNames.ROBOT_03_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_03_RESOURCES_PATH_PREFIX;
                return true;
            case 280:
                outSoundsDict = SoundNames.ROBOT_04_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_04_RESOURCES_PATH_PREFIX;
                return true;
            case 499:
                outSoundsDict = SoundNames.ROBOT_05_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_05_RESOURCES_PATH_PREFIX;
                return true;
            case 502:
                outSoundsDict = SoundNames.ROBOT_06_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_06_RESOURCES_PATH_PREFIX;
                return true;
            case 930:
                outSoundsDict = SoundNames.ROBOT_07_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_07_RESOURCES_PATH_PREFIX;
                return true;
            case 938:
                outSoundsDict = SoundNames.ROBOT_08_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_08_RESOURCES_PATH_PREFIX;
                return true;
            case 1010:
                outSoundsDict = SoundNames.ROBOT_09_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_09_RESOURCES_PATH_PREFIX;
                return true;
            case 1014:
                outSoundsDict = SoundNames.ROBOT_10_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_10_RESOURCES_PATH_PREFIX;
                return true;
            case 1031:
                outSoundsDict = SoundNames.ROBOT_11_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_11_RESOURCES_PATH_PREFIX;
                return true;
            case 10001:
                outSoundsDict = SoundNames.ROBOT_12_SOUNDS_DICT;
                outResourcesPath = SoundNames.ROBOT_12_RESOURCES_PATH_PREFIX;
                return true;
        }

        // Type IDs not listed, and 0 if getRobotTypeID returns it, end here.
        outSoundsDict = null;
        outResourcesPath = null;
        return false;
    }
}
