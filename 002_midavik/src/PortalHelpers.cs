/*
 * Static helpers for portal screens. One opens a popup for each unseen completed achievement. The
 * other is a coroutine that streams crystal objects from one object to another over a fixed number
 * of frames. It splits the total into batches, spawns one tweened crystal per batch with spawn,
 * arrival and completion callbacks, and wraps its run in CrystalEffect calls. COUNTER tracks how
 * many crystal runs are active, so the shared flash effect fades out only when the last one ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using midavik;
using JsonFx.Json;
using Garravel;
using System;

public class PortalHelpers : MonoBehaviour
{
	public static int COUNTER = 0;
	
	public static void showAchievementPopups(SimpleScreen parentScreen)
	{
		IDataProvider provider = Facade.InstanceFacade.data.dataProvider;
		midavik.User user = provider.Users.getUser();
		List<Achievement> completed_achievements = provider.Achievements.getUnseenCompleted(user._id);
		if (completed_achievements.Count > 0)
		{
			NarratorController.NEXT_MESSAGE = NarratorController.GetRandomSound(NarratorController.GOALS);
			UniRate.Instance.LogEvent(true);
			
			foreach (var goal in completed_achievements)
			{
				Hashtable param = new Hashtable ();
				param["achievement"] = goal;
				parentScreen.openPopup(new ScreenData(Screens.ACHIEVEMENTS_POPUP, param));
			}
		}
	}
	
	
	public static IEnumerator SpawnCrystalAnimation(GameObject prefab, GameObject parent,
		GameObject from_object, GameObject to_object, int totalamount,
		Action<GameObject> onSpawnCrystal, Action<GameObject> onDestroyCrystal, Action<GameObject> onAllAnimsStarted,
		GameObject linked_obj, FlashEffectAnimation effect_animation = null)
	{
		CrystalEffect(true, effect_animation);
		
		int maxfreq = 5; // This many crystals may be shown per second.
		float crystal_duration = 3f / 1f; // This is how much the animation lasts (seconds)

		// Frame math assumes 30 frames per second: at most one crystal every 6 frames over 90
		// frames in total, or 10 frames per unit when fewer than 10 are sent.
		int min_frame_delay = 30 / maxfreq;
		int frames_needed = (int) ((float) 30 * crystal_duration);
		
		if (totalamount < 10)
		{
			frames_needed = 10 * totalamount;
		}		

		// Calculate the number of crystals to spawn.
		
		int amount = 0;
		int lastcrystals = 0;
		int frame_delay = 0;
		for (var frame = 0; frame < frames_needed; frame++)
		{
			// Integer division spreads the total over the frames: 100 over 90 frames first reaches
			// 6 at frame 6, when the delay also allows a spawn, giving a crystal worth 6. The last
			// frame always spawns the remainder, so spawned values sum to totalamount. A total of
			// 0 or less gives no frames, so this division never runs.
			amount = totalamount * frame / (frames_needed - 1);
			int deltacrystals = amount - lastcrystals;

			if (deltacrystals > 0)
			{
				if (frame_delay >= min_frame_delay || frame == frames_needed - 1)
				{
					// If that's the last one, don't worry.
					frame_delay = 0;
					lastcrystals = amount;
					
					GameObject crystal = NGUITools.AddChild (parent, prefab);
					CrystalData cd = crystal.AddComponent<CrystalData>();
					cd.Value = deltacrystals;
					cd.LinkedObject = linked_obj;
					cd.onSpawn = onSpawnCrystal;
					cd.onDestroy += onDestroyCrystal;
				
					TweenPosition tw = crystal.GetComponent<TweenPosition>();
					// Both endpoints are converted into the parent's local space, because the
					// tween moves the crystal within that parent.
					tw.from = parent.transform.InverseTransformPoint( from_object.transform.TransformPoint(Vector3.zero) );				
					tw.to = parent.transform.InverseTransformPoint( to_object.transform.TransformPoint(Vector3.zero) );				
									
					tw.AddOnFinished( cd.onTweenFinished );
					
					crystal.SetActive(true);
					cd.onSpawn(crystal);
				}
				
			}

			frame_delay++;
			yield return new WaitForEndOfFrame();
		}		

		// All the crystals are animated. Let the caller know.
		onAllAnimsStarted(linked_obj);
		
		CrystalEffect(false, effect_animation);
	}


	static private void CrystalEffect(bool start, FlashEffectAnimation effect_animation)
	{
		if(effect_animation == null) return;
		
		// The counter rises only while the effect still exists; an inactive effect is reactivated
		// and restarted through Init.
		if(start && !effect_animation.killed)
		{
			COUNTER++;
			if(effect_animation.gameObject.activeSelf == false)
			{
				effect_animation.gameObject.SetActive(true);
				effect_animation.Init();
			}			
		}
		
		else if(!start)
		{
			COUNTER--;
			// Only the last active run fades the effect, after a 0.75 s delay.
			if(COUNTER == 0)
			{
				effect_animation.FadeOut(0.75f);
			}
		}
	}
}
