/*
 * Loads a sound configuration XML once per run, holding it in static fields, and turns it into
 * per-sound volume and rolloff-distance settings plus per-track music volume factors. Callers
 * reach the component on the main game object through getInstance and apply a named sound's
 * settings to an AudioSource. Any lookup before loading finishes, after Clean or for an unknown
 * name yields defaults of volume 1, min distance 1 and max distance 10. Clean clears the static
 * state so the next Awake loads the file again.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public sealed class SoundsXMLConfigController : MonoBehaviour
{
	public struct SoundStruct{
		public float volume;
		public float min;
		public float max;
		public bool isDefault;

		public SoundStruct(bool pIsDefault){
			this.isDefault = pIsDefault;

			volume = 1f;
			min = 1f;
			max = 10f;
		}
	}

	private const string _URL_TO_CONFIG_FILE = "http://sounds.example/_wip/game_unityweb/soundEditTool/config.xml";

	private static XmlDocument _xmlFile;
	private bool _isRemoteConfig;
	private static Dictionary<string, SoundStruct> _allSounds;

	private static SoundsXMLConfigController _meInstance;

	private bool _lastGetMySoundResult = true;

	//-----------------

	private static SoundStruct _defaultSoundStruct = new SoundStruct (true);

	//-------------------

	public static SoundsXMLConfigController getInstance(){
		// The reference is cached only once the main game object exists; until then this returns
		// null.
		if (_meInstance == null && Main.GetMainGameObject ()) 
		{
			_meInstance = Main.GetMainGameObject ().GetComponent<SoundsXMLConfigController> ();
		}
		return _meInstance;
	}

	private void Awake(){
		// The static document is shared by all instances, so only the first instance loads the
		// file.
		if (_xmlFile == null) 
		{
			StartCoroutine ("loadXML");
		}
	}

	private IEnumerator loadXML(){
		_allSounds = new Dictionary<string, SoundStruct> ();

		string lConfigText = string.Empty;


		if (_isRemoteConfig == true) 
		{
			WWW lWWWA = new WWW (_URL_TO_CONFIG_FILE);
			yield return lWWWA;
			// An empty download switches to the bundled resource in the next step.
			if(lWWWA.text != null && lWWWA.text.Length > 0)
			{
				lConfigText = lWWWA.text;
			} else 
			{
				_isRemoteConfig = false;
			}
		}

		if (_isRemoteConfig == false) 
		{
			TextAsset lTA = Resources.Load("Sounds/config") as TextAsset;
			// Yielding a non-instruction object makes the coroutine resume on the next frame,
			// delaying the parse by one frame.
			yield return lTA;
			lConfigText = lTA.text;
		}

		_xmlFile = new XmlDocument ();
		_xmlFile.LoadXml (lConfigText);

		prepareAllSoundsFromXML ();
	}


	public bool getLastGetMySoundsResult(){
		return _lastGetMySoundResult;
	}

	public static bool AdjustVolumeOfSound(AudioSource pAudioSource, string lSoundName){
		SoundStruct lSS = GetMySoundStruct (lSoundName);
		// Forces linear rolloff so that the configured min and max distances set where the sound
		// starts fading and where it goes silent.
		pAudioSource.rolloffMode = AudioRolloffMode.Linear;
		pAudioSource.volume = lSS.volume;
		pAudioSource.minDistance = lSS.min;
		pAudioSource.maxDistance = lSS.max;
		return true;
	}

	public static bool AssignParamsFromAudioSourceToAnotherAudioSource(AudioSource pFromAS, AudioSource pToAS){
		pToAS.rolloffMode = pFromAS.rolloffMode;
		pToAS.clip = pFromAS.clip;
		pToAS.volume = pFromAS.volume;
		pToAS.minDistance = pFromAS.minDistance;
		pToAS.maxDistance = pFromAS.maxDistance;
		return true;
	}

	public bool adjustVolumeOfSound(ref AudioSource pAudioSource, string lSoundName){
		SoundStruct lSS = getMySoundStruct (lSoundName);
		pAudioSource.rolloffMode = AudioRolloffMode.Linear;
		pAudioSource.volume = lSS.volume;
		pAudioSource.minDistance = lSS.min;
		pAudioSource.maxDistance = lSS.max;
		return true;
	}
	
	private void prepareAllSoundsFromXML(){
		SoundStruct lSS;
		//go trough all the <sound> nodes
		XmlNodeList lSoundNodes = _xmlFile.GetElementsByTagName ("sound");

		foreach (XmlNode lNode in lSoundNodes) 
		{
			lSS = new SoundStruct(false);
			//GET NAME OF SOUND
			XmlAttributeCollection lColl = lNode.Attributes;
			// The sound name is read from the node's first attribute, whatever that attribute is
			// called.
			string lSoundName = lColl[0].InnerText;

			if(_allSounds.ContainsKey(lSoundName) == true)
			{
				// When a name appears twice, the first node wins.
				continue;
			}

			XmlNodeList lSoundDetails = lNode.ChildNodes;
			//GET VOLUME
			float lValue;
			// Child nodes 1 to 3 hold volume, min and max; child 0 is not read. A value that fails
			// to parse keeps its default, so volume 0.5, min "x" and max 20 give 0.5, 1 and 20.
			if(float.TryParse(lSoundDetails[1].InnerText, out lValue) == true)
			{
				lSS.volume = lValue;
			}

			//GET MIN
			if(float.TryParse(lSoundDetails[2].InnerText, out lValue) == true)
			{
				lSS.min = lValue;
			}

			//GET MAX
			if(float.TryParse(lSoundDetails[3].InnerText, out lValue) == true)
			{
				lSS.max = lValue;
			}

			_allSounds.Add(lSoundName, lSS);
		}

		//go trough all the <music> nodes
		XmlNodeList lMusicNodes = _xmlFile.GetElementsByTagName ("music");
		if (lMusicNodes == null) 
		{
			return;
		}
		foreach (XmlNode lNode in lMusicNodes) 
		{
			//GET NAME OF SOUND
			XmlAttributeCollection lColl = lNode.Attributes;
			string lSoundName = lColl[0].InnerText;
			
			XmlNodeList lSoundDetails = lNode.ChildNodes;
			//GET VOLUME
			float lValue;
			// Music nodes carry only a volume factor in their first child, passed on by track
			// name.
			if(float.TryParse(lSoundDetails[0].InnerText, out lValue) == true)
			{
				StreamSoundController.appendVolumeFactorForMusic(lSoundName, lValue);
			}
		}
	}
	
	public void Clean(){
		if (_allSounds != null) 
		{
			_allSounds.Clear();
		}
		_allSounds = null;
		_xmlFile = null;
		// Clearing the cached instance makes getInstance look it up again on the main game object.
		_meInstance = null;
	}

	public static SoundStruct GetMySoundStruct(string lSoundName){
		SoundsXMLConfigController _instance = SoundsXMLConfigController.getInstance ();
		if (_instance != null) {
			return _instance.getMySoundStruct (lSoundName);
		} else 
		{
			return _defaultSoundStruct;
		}
	}

	public SoundStruct getMySoundStruct(string lSoundName){

		// Before loading finishes or after Clean, _allSounds is null and the defaults are
		// returned.
		if (_allSounds == null || _allSounds.ContainsKey (lSoundName) == false) 
		{
			// Callers can read this flag through getLastGetMySoundsResult to tell a configured
			// sound from a fallback.
			_lastGetMySoundResult = false;

			return _defaultSoundStruct;
		}

		_lastGetMySoundResult = true;

		return _allSounds [lSoundName];
	}
}
