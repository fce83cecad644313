using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using JsonFx.Json;

public class LocalStartCommunicationWithBackend : FMonoBehaviour
{

	public const string SETTINGS_ARE_LOADED = "settings_are_loaded";

	private Settings _settings;
	private string _dots = string.Empty;
	private float _lastDotsUpdate = 0f;
	
	void Start()
	{
		#if (UNITY_EDITOR || !UNITY_WEBPLAYER)
		Settings testSettings =  JsonReader.Deserialize<Settings>(((TextAsset)Resources.Load("map_tmp")).text);
		JSCallControl.getInstance().setGlobalSettings(testSettings);
		dispatchEvent(SETTINGS_ARE_LOADED);
		Destroy(this);
		#else
		StartCoroutine(loadGlobalSettings());
		#endif

	}

    private IEnumerator loadGlobalSettings()
    {
		WWWForm form = new WWWForm();
		form.AddField("provider_id", "YOUR_PROVIDER_ID");
		form.AddField("provider_token", "YOUR_PROVIDER_TOKEN");
		
		WWW www = new WWW("http://master-api.backend.example/configurations/index/", form);
		
        yield return www;

        try
        {
			_settings = new Settings();
			_settings.settings = new Dictionary<string, string>();
			Hashtable lTable = MiniJsonExtensions.hashtableFromJson(www.text);
			lTable = (Hashtable) lTable["configurations"];
			lTable = (Hashtable) lTable["51d6c0c94f3a8ce06e000000"];
			string lResult = (string)lTable["value"];
			_settings.settings = parseSettings(lResult);
            JSCallControl.getInstance().setGlobalSettings(_settings);
        }
        catch
        {

        }
        dispatchEvent(SETTINGS_ARE_LOADED);
       	Destroy(this);
    }

	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width/2 - 150, Screen.height/2 -10, 150, 20), "Loading" +  _dots);
		if(_lastDotsUpdate + 0.5f < Time.time)
		{
			_lastDotsUpdate = Time.time;
			if(_dots.Length == 5)
			{
				_dots = string.Empty;
			}
			else 
			{
				_dots += ".";
			}
		}
	}

	private Dictionary<string, string> parseSettings(string pString)
	{
		Dictionary<string, string> _settingHsh = new Dictionary<string, string>();
		pString = pString.Replace("\r\n\r\n", "\r\n");
		string[] settingsArray = pString.Split(new string[]{"\r\n"}, System.StringSplitOptions.RemoveEmptyEntries);
		int indexOfEqualSign = -1;
		string id = string.Empty;

		foreach(string curLine in settingsArray)
		{
			indexOfEqualSign = curLine.IndexOf("=");
			if(indexOfEqualSign == -1)
			{
				continue;
			}
			id = curLine.Substring(0, indexOfEqualSign);
			if(_settingHsh.ContainsKey(id)) continue;
			_settingHsh.Add(id, curLine.Substring(indexOfEqualSign+1, curLine.Length - indexOfEqualSign - 1));
		}

		return _settingHsh;
	}
	
    public T deserializeJSON<T>(string pJsonData)
    {
		T result = JsonReader.Deserialize<T>(pJsonData);
        
        return result;
    }
}
