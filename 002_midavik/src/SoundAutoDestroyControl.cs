using UnityEngine;

/// <summary>
/// Destroys its GameObject once the AudioSource attached to it stops playing.
/// </summary>
public class SoundAutoDestroyControl : MonoBehaviour
{	
	private const float _DESTROY_DELAY = 0.1f;
	AudioSource _thisAudioSource;
	// Use this for initialization
	void Start () {
		_thisAudioSource = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(_thisAudioSource != null){
			if(!_thisAudioSource.isPlaying){
				// Clearing the reference means the destroy is scheduled only once. An object
				// without an AudioSource is never destroyed by this.
				_thisAudioSource = null;
				Destroy(this.gameObject, _DESTROY_DELAY);
			}
		}
	}
}
