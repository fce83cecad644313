/*
 * Lets a GameObject carrying a DynamicSoundControl act as an IAudible. The constructor looks up
 * the control while the object is briefly activated, and the SoundParams-based calls forward to
 * it. The string-based playSound and assignSoundControl throw, so callers must use the SoundParams
 * overloads.
 */
using UnityEngine;

public class DynamicSoundObject : IAudible
{
    public GameObject gameObject { get { return _gameObject; } }
    const string EXC_STRING = "Unhandled method!";
    private GameObject _gameObject;
    private DynamicSoundControl _dsc;

    /// <summary>
    /// Private so that every instance is built around a GameObject.
    /// </summary>
    private DynamicSoundObject() { }

    public DynamicSoundObject(GameObject pGO)
    {
        _gameObject = pGO;

        // Activates the object for the lookup and restores its earlier activity state right after,
        // so these two calls must stay paired around GetComponent.
        GameObjectFactory.activateGameObjectForAWhile(_gameObject);
        _dsc = _gameObject.GetComponent<DynamicSoundControl>();
        GameObjectFactory.getBackLastGameObjectActivityState(); //revert after action
    }

    #region override
    public void assignSoundControl(ISoundControl lSC)
    {
        throw new UnityException(EXC_STRING);
    }

    public bool playSound(string soundType, int pForceSoundIndex = -1, bool loop = false, bool pGenerateNewAudioSource = false, bool pOmitWhenAlreadyPlaying = false, bool pCreateStandaloneGO = false)
    {
        throw new UnityException(EXC_STRING);
    }

    public bool playSound(SoundParams pSoundParams)
    {
        // Returns false without throwing when the object has been destroyed or has no
        // DynamicSoundControl. Only a missing object logs an error.
        if (_gameObject == null)
        {
            Debug.LogError("GameObject should exist in this adapter");
            return false;
        }
        if (_dsc != null)
        {
            return _dsc.playSound(pSoundParams);
        }
        return false;
    }

    public bool playSoundIncludingDelay(SoundParams pSoundParams, float pFraction)
    {
        if (_gameObject == null)
        {
            Debug.LogError("GameObject should exist in this adapter");
            return false;
        }
        if (_dsc != null)
        {
            return _dsc.playSoundIncludingDelay(pSoundParams, pFraction);
        }
        return false;
    }

    public string getCurrentSoundType()
    {
        // Returns a marker string instead of throwing when no control was found at construction.
        if (_dsc == null) return "NoSoundError";
        return _dsc.soundType;
    }

    #endregion
}
