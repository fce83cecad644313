using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spawner of hybrid waves (ID 1073). Its level data:
///   simple_element_additional_parameter_01: the trigger that starts the waves ("-1" or none:
///     they start when the level is loaded);
///   simple_element_additional_parameter_02: the waves, split by "|"; each wave is
///     "delay;hybrids;area": the seconds before it is released, its hybrids as "id.amount"
///     split by "&gt;" (e.g. "85.2&gt;19.1"), and the cells it spawns on as "x.y" split by "&gt;";
///   Way (optional): the waypoints "x,y" split by "&gt;" the spawned hybrids walk.
/// </summary>
public class InteractiveWaveOfHybrids : IInteractiveObject
{
    public const string TRIGGER_FIELD = "simple_element_additional_parameter_01";
    public const string WAVES_FIELD = "simple_element_additional_parameter_02";

    private WaveOfHybridsLogic _waveOfHybridsLogic;

    public InteractiveWaveOfHybrids(int pId, int pType, int pRotation, GameObject pGameObject, Dictionary<string, string> pFields)
        : base(pId, pType, pRotation, pGameObject)
    {
        int lTriggerID;
        if (!pFields.ContainsKey(TRIGGER_FIELD) || !int.TryParse(pFields[TRIGGER_FIELD], out lTriggerID))
            lTriggerID = -1;

        _waveOfHybridsLogic = new WaveOfHybridsLogic(this, lTriggerID);

        if (pFields.ContainsKey("Way"))
            _waveOfHybridsLogic.setWaypoints(InteractiveEnemy.parseWaypoints(pFields["Way"]));

        foreach (WaveOfHybridData lWave in parseWaves(pFields.ContainsKey(WAVES_FIELD) ? pFields[WAVES_FIELD] : string.Empty))
            _waveOfHybridsLogic.addWaveOfHybrids(lWave);

        _waveOfHybridsLogic.amountOfWaves = _waveOfHybridsLogic.countWaves();
        _waveOfHybridsLogic.initAfterParsing();
    }

    /// <summary>
    /// Every hybrid ID the waves spawn, each once: the models to load before the level starts.
    /// </summary>
    public static List<int> getIdsToLoadExternally(string pEncodedWaves)
    {
        List<int> lIDs = new List<int>();
        foreach (WaveOfHybridData lWave in parseWaves(pEncodedWaves))
        {
            foreach (int lID in lWave.getIdsOfHybrids())
            {
                if (!lIDs.Contains(lID))
                    lIDs.Add(lID);
            }
        }

        return lIDs;
    }

    private static List<WaveOfHybridData> parseWaves(string pEncodedWaves)
    {
        List<WaveOfHybridData> lWaves = new List<WaveOfHybridData>();
        foreach (string lEncodedWave in pEncodedWaves.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] lParts = lEncodedWave.Split(';');
            WaveOfHybridData lWave = new WaveOfHybridData();

            float lDelay;
            if (float.TryParse(lParts[0], out lDelay))
                lWave.delayBeforeReleasing = lDelay;

            if (lParts.Length > 1)
            {
                foreach (string lHybrid in lParts[1].Split(new char[] { '>' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] lIdAndAmount = lHybrid.Split('.');
                    if (lIdAndAmount.Length < 2)
                        continue;
                    lWave.addHybridToSpawn(int.Parse(lIdAndAmount[0]), int.Parse(lIdAndAmount[1]));
                }
            }

            if (lParts.Length > 2)
            {
                foreach (string lCell in lParts[2].Split(new char[] { '>' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] lXAndY = lCell.Split('.');
                    if (lXAndY.Length < 2)
                        continue;
                    lWave.addRespawnArea(new Int2(int.Parse(lXAndY[0]), int.Parse(lXAndY[1])));
                }
            }

            lWaves.Add(lWave);
        }

        return lWaves;
    }
}
