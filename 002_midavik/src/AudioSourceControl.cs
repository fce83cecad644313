/*
 * Wraps the sibling AudioSource, cached in Awake, with private helpers: PlayOnce stops before
 * playing so the clip restarts from its beginning, and PlayLooped turns looping on before playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSourceControl : MonoBehaviour {
	
	private AudioSource myAudioSource;
	
	void Awake() {
		myAudioSource = GetComponent<AudioSource>();
	}
	
	private void PlayOnce() {
		myAudioSource.loop = false;
		myAudioSource.Stop();
		myAudioSource.Play();
	}
	
	private void PlayLooped() {
		myAudioSource.loop = true;
		myAudioSource.Play();
	}
	
	private void Stop() {
		myAudioSource.Stop();
	}
	
	private void Pause() {
		myAudioSource.Pause();
	}

}
