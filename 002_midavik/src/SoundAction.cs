using UnityEngine;

/// <summary>
/// Plays one clip from Resources on an audio object of its own; with destroyOnComplete the object
/// is removed once a (not looped) play is over.
/// </summary>
public class SoundAction
{
    public GameObject audioGameObject;

    private bool _loop;
    private bool _destroyOnComplete;

    public SoundAction(string pPathToAudio, bool pLoop, float pVolume, bool pDestroyOnComplete = true)
    {
        _loop = pLoop;
        _destroyOnComplete = pDestroyOnComplete;

        audioGameObject = new GameObject("_audioSoundAction");
        AudioSource lAudioSource = audioGameObject.AddComponent<AudioSource>();
        lAudioSource.clip = Resources.Load(pPathToAudio) as AudioClip;
        lAudioSource.loop = pLoop;
        lAudioSource.volume = pVolume;
    }

    public void perform()
    {
        AudioSource lAudioSource = audioGameObject.audio;
        lAudioSource.Play();

        if (_destroyOnComplete && !_loop)
            Object.Destroy(audioGameObject, lAudioSource.clip != null ? lAudioSource.clip.length : 0f);
    }

    public void setParent(GameObject pParent)
    {
        audioGameObject.transform.parent = pParent.transform;
    }

    public void setPosition(Vector3 pPosition)
    {
        audioGameObject.transform.position = pPosition;
    }
}
