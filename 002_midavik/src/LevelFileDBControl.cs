using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Reads a level's data (the "data" field of a map, as the server delivers it) into the table
/// that LevelGridControl builds the level from, and keeps it as loadedLevel.
///
/// The data is one JSON object. Each key is a row "x,y" of the table; each value is an object of
/// field names to string values, for example
///   { "-1,-1": { "level_name": "sample", "GridX": "10", "GridZ": "10", ... },
///     "-4,0": { "iKeyScriptTrigger": "..." },
///     "-2,0": { "ID": "500", "pos_x": "3", "pos_z": "4", "rotation": "90" },
///     "0,0": { "ID": "9", "rotation": "0" } }
/// Row (-1, -1) holds the general settings, row (-4, 0) the scripted triggers, rows (-2, y) the
/// decorations; the other rows are the grid cells (x, z), or, when the settings name a "GridY",
/// the objects of every floor in rows (0, 0), (0, 1)… with their cell in pos_x, pos_z, pos_y.
/// </summary>
public class LevelFileDBControl
{
    /// <summary>
    /// The level loaded last; LevelGridControl reads it when its assets are ready.
    /// </summary>
    public static Dictionary<Int2, Dictionary<string, string>> loadedLevel;

    /// <summary>
    /// Levels that start without the server are read from this Resources folder, by the name in
    /// VersionAndLevel.TO_BE_LOADED_LEVELNAME.
    /// </summary>
    public const string LEVELS_RESOURCES_PATH = "Levels/";

    private static LevelFileDBControl _meInstance;

    private string _currentLevelData;
    private string _currentLevelName;

    public static LevelFileDBControl getInstance()
    {
        if (_meInstance == null)
            _meInstance = new LevelFileDBControl();

        return _meInstance;
    }

    public void loadLevelByData(string pData, string pLevelName)
    {
        _currentLevelData = pData;
        _currentLevelName = pLevelName;

        loadedLevel = parseLevelData(pData);
        LevelGridControl.getInstance().loadLevelRemote(loadedLevel);
    }

    public void reLoadCurrentLevel()
    {
        loadLevelByData(_currentLevelData, _currentLevelName);
    }

    /// <summary>
    /// Loads the level named in VersionAndLevel.TO_BE_LOADED_LEVELNAME from its text asset.
    /// </summary>
    public void loadFromDBWithConfigFile()
    {
        string lLevelName = VersionAndLevel.TO_BE_LOADED_LEVELNAME;
        TextAsset lLevelAsset = Resources.Load(LEVELS_RESOURCES_PATH + lLevelName) as TextAsset;

        if (lLevelAsset == null)
        {
            Debug.LogError("Level data missing: " + LEVELS_RESOURCES_PATH + lLevelName);
            return;
        }

        loadLevelByData(lLevelAsset.text, lLevelName);
    }

    public static Dictionary<Int2, Dictionary<string, string>> parseLevelData(string pData)
    {
        Dictionary<string, Dictionary<string, string>> lRows =
            JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(pData);
        Dictionary<Int2, Dictionary<string, string>> lLevel = new Dictionary<Int2, Dictionary<string, string>>();

        foreach (KeyValuePair<string, Dictionary<string, string>> lRow in lRows)
        {
            string[] lKey = lRow.Key.Split(',');
            lLevel[new Int2(int.Parse(lKey[0].Trim()), int.Parse(lKey[1].Trim()))] = lRow.Value;
        }

        return lLevel;
    }
}
