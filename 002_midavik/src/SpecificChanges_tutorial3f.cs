/*
 * Holds the level-specific setup for the "tutorial_3" level: the lists of object and texture IDs
 * that level needs before it can be played, and a subclass whose constructor changes the sound
 * setup at once. Any other level name gets null from buildChanges and empty lists.
 */
using UnityEngine;

public class SpecificChanges
{
	public const string TUTORIAL_3 = "tutorial_3";

	public SpecificChanges(){

	}

	public static SpecificChanges buildChanges(string pLevelName){
		if(pLevelName == TUTORIAL_3){
			// Constructing the subclass applies its changes immediately; the returned object
			// carries no further state.
			return new SpecificChanges_tutorial3f();
		}
		return null;
	}

	public static int[] getListOfObjectsIdsRequiredToPlay(string pLevelName){

		if(pLevelName == TUTORIAL_3){
			return new int[] {19,499, 638, 656};
		}
		return new int[0];
	}
	public static string[] getListOfTexturesIdsRequiredToPlay(string pLevelName){

		if(pLevelName == TUTORIAL_3){
			return new string[] {"Hero_Texture_8.png"};
		}
		return new string[0];
	}
}

public class SpecificChanges_tutorial3f : SpecificChanges{
	public SpecificChanges_tutorial3f(){
		string _path = "Sounds/AtmoSoundsForTutorial3f/";

		SoundControl _instance = SoundControl.getInstance ();
		// Replaces the random ambience clips with four clips loaded from the level's resource
		// folder.
		_instance.randomAmbienceSounds = new AudioClip[4];
		_instance.randomAmbienceSounds[0] = (AudioClip)Resources.Load (_path + "shot-plasma");
		_instance.randomAmbienceSounds[1] = (AudioClip)Resources.Load (_path + "atmo-battle-p1");
		_instance.randomAmbienceSounds[2] = (AudioClip)Resources.Load (_path + "atmo-battle-p2");
		_instance.randomAmbienceSounds[3] = (AudioClip)Resources.Load (_path + "atmo-battle-p3");

		GameObject _ambient = new GameObject ("_soundTutorial_3f_ambient");
		// Parenting under the sound controller keeps the looping ambience attached to it.
		_ambient.transform.parent = _instance.transform;
		AudioSource _asource = _ambient.AddComponent<AudioSource> ();

		_asource.clip = (AudioClip)Resources.Load (_path + "atmo-battle");
		_asource.loop = true;
		_asource.playOnAwake = false;
		_asource.spread = 178;
		_asource.minDistance = 30;
		_asource.maxDistance = 100;
		// Raises the volume by 15% of its current value, so 0.8 would become 0.92.
		_asource.volume = _asource.volume + (_asource.volume * 0.15f);
		_asource.Play ();
	}
}
