using UnityEngine;

/// <summary>
/// The handle of one sound played by Facade.PlaySound: it plays the clip the described number of
/// times, runs its fades and removes its sound object when the sound ends or is stopped.
/// </summary>
public class SoundController : MonoBehaviour
{
    private AudioSource _audioSource;
    private float _baseVolume = 1f;
    private float _localVolume = 1f;
    private FSoundFade _fade;
    private float _fadeTime;
    private float _playTimeLeft;

    /// <summary>
    /// The length of one play of the clip, in seconds.
    /// </summary>
    public float Time
    {
        get { return _audioSource != null && _audioSource.clip != null ? _audioSource.clip.length : 0f; }
    }

    public void play(AudioClip pClip, FPlaySoundDescription pDescription)
    {
        _audioSource = GetComponent<AudioSource>();
        _audioSource.clip = pClip;
        _localVolume = pDescription.localTransform != null ? pDescription.localTransform.volume : 1f;
        _baseVolume = _localVolume;
        // Music plays at the music volume of the settings, and follows it when it changes.
        if (pDescription.channel == "main.music")
        {
            _baseVolume *= Facade.InstanceFacade.data.MusicVolume;
            GameGlobalEventDispatcher.Instance.addEventListener("musicVolumeWasChanged", OnMusicVolumeChange);
        }
        _audioSource.loop = pDescription.loops != 1;
        _playTimeLeft = pDescription.loops == int.MaxValue ? float.MaxValue : Time * pDescription.loops;

        _fade = pDescription.fade;
        _fadeTime = 0f;
        _audioSource.volume = _fade != null ? _baseVolume * _fade.fromVolume : _baseVolume;
        _audioSource.Play();
    }

    /// <summary>
    /// Fades the sound from its current volume to silence over pDuration seconds, then stops it.
    /// </summary>
    public void fadeOut(float pDuration)
    {
        float lCurrentVolume = _baseVolume > 0f && _audioSource != null ? _audioSource.volume / _baseVolume : 0f;
        _fade = new FSoundFade(lCurrentVolume, 0f, pDuration, true);
        _fadeTime = 0f;
    }

    private void OnMusicVolumeChange(CustomEvent customEvent)
    {
        float lFactor = _baseVolume > 0f ? _audioSource.volume / _baseVolume : 1f;
        _baseVolume = _localVolume * (float)customEvent.getDataAt(0);
        _audioSource.volume = _baseVolume * lFactor;
    }

    private void OnDestroy()
    {
        GameGlobalEventDispatcher.Instance.removeEventListener("musicVolumeWasChanged", OnMusicVolumeChange);
    }

    public void StopSound()
    {
        if (_audioSource != null)
            _audioSource.Stop();

        _fade = null;
        Destroy(gameObject);
    }

    private void Update()
    {
        if (_audioSource == null)
            return;

        if (_fade != null)
        {
            _fadeTime += UnityEngine.Time.deltaTime;
            float lProgress = _fade.duration > 0f ? Mathf.Clamp01(_fadeTime / _fade.duration) : 1f;
            _audioSource.volume = _baseVolume * Mathf.Lerp(_fade.fromVolume, _fade.toVolume, lProgress);

            if (lProgress >= 1f)
            {
                bool lStop = _fade.stopAtEnd;
                _fade = null;
                if (lStop)
                {
                    StopSound();
                    return;
                }
            }
        }

        _playTimeLeft -= UnityEngine.Time.deltaTime;
        if (_playTimeLeft <= 0f)
            StopSound();
    }
}
