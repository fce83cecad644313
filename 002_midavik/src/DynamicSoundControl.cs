/*
 * Holds a sound type, a sound index and a removal delay, and plays them through the inherited
 * _audibleObject. Sounds can play at once, with a chance-based delay, or from a coroutine at the
 * end of the frame. initAutoRemove passes the stored delay on to removeSelfAfterDelay.
 */
using UnityEngine;
using System.Collections;

public class DynamicSoundControl : FMonoBehaviour
{
    private string _soundType;
    private float _removeAfterDelay = 2.99f;
    private int _soundIndex = -1;

    public float removeAfterDelay
    {
        get
        {
            return _removeAfterDelay;
        }
        set
        {
            _removeAfterDelay = value;
        }
    }

    public int soundIndex
    {
        get
        {
            return _soundIndex;
        }
        set
        {
            _soundIndex = value;
        }
    }

    public string soundType
    {
        get
        {
            return _soundType;
        }
        set
        {
            _soundType = value;
        }
    }

    public void playSound()
    {
        // Both play methods log an error and return without playing when _audibleObject is null.
        if (_audibleObject == null)
        {
            Debug.LogError("_audibleObject doesnt exist!");
            return;
        }

        _audibleObject.playSound(new SoundParams(
            _soundType,
            _soundIndex,
            false, false, true, false, false, Vector3.zero, string.Empty, 0, false, 0.1f));
    }

    public void playSoundIncludingDelay()
    {
        if (_audibleObject == null)
        {
            Debug.LogError("_audibleObject doesnt exist!");
            return;
        }

        // GameGlobalVariables.Sounds.Random.CHANCE is passed as the fraction used for the delayed
        // play.
        _audibleObject.playSoundIncludingDelay(new SoundParams(
            _soundType,
            _soundIndex,
            false, false, true, false, false, Vector3.zero, string.Empty, 0, false, 0.1f),
            GameGlobalVariables.Sounds.Random.CHANCE);
    }

    /// <summary>
    /// Must be started as a coroutine. It waits for the end of the current frame and then plays the
    /// sound.
    /// </summary>
    public IEnumerator playSoundOnEndOfFrame()
    {
        yield return new WaitForEndOfFrame();

        playSound();
    }

    /// <summary>
    /// Uses 2.99 unless removeAfterDelay was set beforehand, so set the delay before calling this.
    /// </summary>
    public void initAutoRemove()
    {
        removeSelfAfterDelay(_removeAfterDelay);
    }
}
