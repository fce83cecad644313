/*
 * Keeps a static list of AudioClips loaded from Resources so that sounds are loaded before they
 * are needed. PreloadSounds starts a fresh clip list from a built-in path list, which is created
 * once and reused until Clean. AppendSoundsAccordingToSoundNames adds more clips named in a
 * dictionary, running PreloadSounds first if nothing is loaded yet. Clean drops both lists so the
 * next call rebuilds them. A linear Contains check keeps each clip in the list at most once.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SoundsPreloadControl
{
	private static List<AudioClip> _preloadedAudioclips;
	private static List<string> _audioClipsPaths;

	public static void PreloadSounds(){
		// Replaces any earlier list, so calling this again discards clips that were appended
		// before.
		_preloadedAudioclips = new List<AudioClip>();

		if(_audioClipsPaths == null){
			_audioClipsPaths = new List<string>(){
				"Sounds/ObjectDestory/destroy-wood", "Sounds/DestroySounds/destroy-wood2", "Sounds/DestroySounds/destroy-wood3", "Sounds/DestroySounds/destroy-wood4",
				"Sounds/DestroySounds/destroy-plastic2", "Sounds/DestroySounds/destroy-plastic3", "Sounds/DestroySounds/destroy-plastic4", "Sounds/ObjectDestory/destroy-plastic",
				"Sounds/DestroySounds/explosion1","Sounds/DestroySounds/explosion2","Sounds/DestroySounds/explosion3",
				"Sounds/Putdown/ebjectDrop_03", "Sounds/Putdown/ebjectDrop_04", "Sounds/Putdown/ebjectDrop_05", "Sounds/Turret/destroy-turret",
				"DestoryObjectResources/metalCrash_02", "Sounds/ObjectDestory/destroy-metal-light", "Sounds/ObjectDestory/destroy-stone",
				"Sounds/DestroySounds/destroy-generator"
			};
		}

		AudioClip tAudioClip;

		foreach(string audioClipPath in _audioClipsPaths){
			if(audioClipPath.Contains("/*")){
				string folderPath = audioClipPath.Substring(0, audioClipPath.Length-2);
				Object[] objectArrayOfAudioClipsFromPath = Resources.LoadAll(folderPath, typeof(AudioClip));
				foreach(Object audioClipObj in objectArrayOfAudioClipsFromPath){
					if(!_preloadedAudioclips.Contains((AudioClip)audioClipObj)){
						_preloadedAudioclips.Add((AudioClip)audioClipObj);
					}
				}
				
			}else{
				tAudioClip = (AudioClip) Resources.Load(audioClipPath);
				
				// A path that fails to load is logged and skipped rather than stored as null.
				if(tAudioClip == null){
					GFTools.FDebugLog(audioClipPath+" - COULDNT LOAD");
					continue;
				}
				
				if(!_preloadedAudioclips.Contains(tAudioClip)){
					_preloadedAudioclips.Add(tAudioClip);
				}
			}
			
		}//end of foreach()..

	}//end of PreloadSounds()..

	public static void AppendSoundsAccordingToSoundNames(Dictionary<string, string[]> pSoundsNamesDict, string pPathToResource){
		if(_preloadedAudioclips == null){ PreloadSounds(); }
		AudioClip tAudioClip;
		string properPath;
		// Dictionary keys are ignored; every name in every value array is resolved against
		// pPathToResource.
		foreach(string[] tPaths in pSoundsNamesDict.Values){
			foreach(string tSoundName in tPaths){
				//Following code will replace "*" in the path with correct string value (there are many sounds available)
				properPath = SoundControllerAlt.GetProperPathToResourceIncludingStar(pPathToResource, tSoundName);
				
				tAudioClip = (AudioClip) Resources.Load(properPath);
				if(tAudioClip == null){
					GFTools.FDebugLog(properPath+" - COULDNT LOAD SOUND FROM THIS PATH");
					continue;
				}
				
				if(!_preloadedAudioclips.Contains(tAudioClip)){
					_preloadedAudioclips.Add(tAudioClip);
				}
			}
		}
	}//end of AppendSoundsAccordingToSoundNames()..

	public static void Clean(){
		if(_preloadedAudioclips != null){
			_preloadedAudioclips.Clear();
		}

		_preloadedAudioclips = null;

		if(_audioClipsPaths != null){
			_audioClipsPaths.Clear();
		}

		_audioClipsPaths = null;
	}
}
