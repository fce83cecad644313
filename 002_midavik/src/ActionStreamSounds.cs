/*
 * Queues streamed music tracks in a scheduler when the action is built. When triggered, it plays
 * that queue and fades out the existing stream music. When the queue fires complete_event, it
 * fades that music back in and resumes its current track.
 */
using UnityEngine;

public class ActionStreamSounds : TriggerAction
{
	public string[] urls;
	public int[] loops;
	public float[] delays;
	public FScheduler scheduler;
	
	public ActionStreamSounds( int id, string name, int type, string description, string[] pUrls, int[] pLoops, float[] pDelays, int pFlags) : base( id, name, type, description)
	{
		// Elements 0 and 1 of the unpacked flags configure the scheduler; element 0 is also the
		// shuffle bit that Trigger used when ordering urls.
		bool[] flags = PropertiesController.intToByteArray( pFlags);
		scheduler = FScheduler.createScheduler(flags[0], flags[1]);
		StreamSoundAction lPointer = null;
		
		urls = pUrls;
		loops = pLoops;
		delays = pDelays;
		
		for( int i = 0; i< urls.Length; i++)
		{
			string url = urls[i];
			// urls, loops and delays are indexed in parallel, so loops and delays must be at least
			// as long as urls.
			lPointer = new StreamSoundAction("Music/Gameplay/" +url, url , loops[i], delays[i], false, StreamSoundAction.VOLUME_INCREASED, true);
		
			scheduler.addAction(lPointer);
		}
		
		_initFunc = new TriggerFunc( playSoundQueue);
	}
	
	private void playSoundQueue()
	{
		// The scheduler is published on TriggerWindow before it starts.
		TriggerWindow.soundScheduler = scheduler;
		
		scheduler.startPerform(false);
	
		SoundControl.getInstance().streamSoundController.fadeOut(true);
		scheduler.addEventListener( "complete_event", fadeInAtmoSounds);
	}
	
	private void fadeInAtmoSounds( CustomEvent e)
	{
		// Unsubscribes first, so a later completion of the same scheduler does not fade in again.
		scheduler.removeEventListener( "complete_event", fadeInAtmoSounds);
		SoundControl.getInstance().streamSoundController.fadeOut(false);
		
		// With no stream scheduler, there is no current track to resume.
		if( SoundControl.getInstance().streamSoundController.getStreamScheduler() == null)
		
		{return ;}
		
		StreamSoundAction lMusic = (StreamSoundAction) SoundControl.getInstance().streamSoundController.getStreamScheduler().getCurrentAction();
		Debug.Log("lMusic: " + lMusic);
		if( lMusic != null)
			lMusic.resume();
	}
}
