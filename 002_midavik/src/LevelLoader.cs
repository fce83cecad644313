/*
 * Singleton that loads a level by posting its name to the level server and reading a settings JSON
 * from Resources. Each half sets its own ready flag and calls UpdateLevelLoadingStatus, and only
 * when both are ready does loading end and levelLoaded fire. A failed or rejected server reply
 * instead clears the loading state and the current level name, and levelLoaded does not fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class LevelLoader : MonoBehaviour
{
	public const string LEVEL_URL = "http://levels.example/levels/levels.php";
	
	public static string RESPONSE_FROM_BACKEND_LEVEL_DATA_STRING = string.Empty;
	
	private static LevelLoader instance;
	public Action levelLoaded;
	
	private bool loadingLevel;
	private bool levelDescriptionReady;
	private bool levelSettingsReady;
	
	private string currentLevel = string.Empty;
	private Settings levelSettings = null;
	
	public static LevelLoader GetInstance()
	{
		if(instance == null)
		{
			// Created on first use on a new, unnamed GameObject that survives scene loads.
			instance = new GameObject(string.Empty).AddComponent<LevelLoader>();
			DontDestroyOnLoad(instance.gameObject);
		}
		return instance;
	}
	
	public bool LoadingLevel {get{return loadingLevel;}}
	public string CurrentLevelName {get{return currentLevel;}}
	public Settings LevelSettings {get{return levelSettings;}}
	
	public void LoadLevel(string levelName)
	{
		// A repeat request for the current level is ignored, even while it is still loading;
		// clearing currentLevel on failure is what allows a retry.
		if(currentLevel==levelName) return;
		
		loadingLevel = true;
		levelDescriptionReady = false;
		levelSettingsReady = false;
		
		currentLevel = levelName;
		
		WWWForm form = new WWWForm();
		form.AddField("RequestType", "GET");
		form.AddField("LevelName", levelName);
		
		WWW wwwLevel = new WWW(LEVEL_URL, form);
		StartCoroutine(WaitForRequest(wwwLevel));
		UnityEngine.Debug.Log("WaitForRequest ( wwwLevel )");
		// Runs synchronously after the coroutine has paused at its first yield, so settings are
		// always ready before the server reply.
		LoadLevelSettings();
	}
	
	private void LoadLevelSettings()
	{
		TextAsset ta = Resources.Load("Mobile/Data/settings") as TextAsset;
		levelSettings = JsonReader.Deserialize<Settings>(ta.text);
		
		levelSettingsReady = true;
		UpdateLevelLoadingStatus();
	}

	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;

		// Set before the reply is checked, so on failure this flag stays true and only
		// loadingLevel and currentLevel are reset.
		levelDescriptionReady = true;

		// Collapses doubled backslashes into single ones; the reply is stored statically even when
		// it is rejected below.
		RESPONSE_FROM_BACKEND_LEVEL_DATA_STRING = www.text.Replace ("\\\\", "\\");

		if (www.error == null)
		{
			// A failed request, an "ERROR" reply or a body of 400 characters or fewer never
			// reaches the status check; loading is cleared so the level can be requested again.
			if(!RESPONSE_FROM_BACKEND_LEVEL_DATA_STRING.Contains ("ERROR") && RESPONSE_FROM_BACKEND_LEVEL_DATA_STRING.Length>400)
			{
				UpdateLevelLoadingStatus();
				yield break;
			}
		}

		loadingLevel = false;
		currentLevel = string.Empty;
	}
	
	private void UpdateLevelLoadingStatus()
	{
		if(levelDescriptionReady && levelSettingsReady)
		{
			loadingLevel = false;
			
			PreloadAssets();
			if(levelLoaded!=null) levelLoaded();
		}
	}
	
	
	private void PreloadAssets()
	{
		
	}
}
