/*
 * Plays a robot's step and attack sounds through one SoundAction. Each public method creates that
 * action on first use. Setup loads the clips, parents the audio object to this GameObject, places
 * it here, and sets linear rolloff, a maximum distance of 100 and a volume 0.2 above its start.
 */
using UnityEngine;

public class ScenarioAnimationEventRobot05 : MonoBehaviour
{
	
	private SoundAction _audioAction01;
	private SoundAction _audioAction05;
	
	private AudioClip _step01;
	private AudioClip _step05;
	private AudioClip _attack;
	
	public void step01()
	{
		if(_audioAction05 == null){ createAudioAction(); }
		_audioAction05.audioGameObject.audio.PlayOneShot(_step01);
	}
	
	public void step05()
	{
		if(_audioAction05 == null){ createAudioAction(); }
		_audioAction05.audioGameObject.audio.PlayOneShot(_step05);
	}
	public void shootStarts()
	{
		if(_audioAction05 == null){ createAudioAction(); }
		// The volume stays at 1 after the attack, so later step sounds also play at full volume.
		_audioAction05.audioGameObject.audio.volume = 1;
		_audioAction05.audioGameObject.audio.PlayOneShot(_attack);
	}
	
	
	private void createAudioAction(){
		_step01 = (AudioClip)Resources.Load("Sounds/OilOverseer/oilseeker_step1");
		_step05 = (AudioClip)Resources.Load("Sounds/OilOverseer/oilseeker_step2");
		_audioAction05 = new SoundAction("Sounds/OilOverseer/oilseeker_step2", false, 0.6F, false);
		_audioAction05.perform();
		_audioAction05.setParent(gameObject);
		_audioAction05.setPosition(transform.position);
		_audioAction05.audioGameObject.audio.rolloffMode = AudioRolloffMode.Linear;
		_audioAction05.audioGameObject.audio.playOnAwake = false;
		_audioAction05.audioGameObject.audio.volume += 0.2F;
		_audioAction05.audioGameObject.audio.maxDistance = 100;
		// The attack clip is loaded only if it is not already set.
		if(_attack == null){
			_attack = (AudioClip)Resources.Load("Sounds/OilOverseer/oilseeker_attack1");
		}
	}
	
}
