/*
 * Hashtable keys for ScreenData; CHOSEN_SECTOR matches the literal key the results screen reads.
 */
using UnityEngine;

public class ScreenDataNames
{
    public const string CHOSEN_SECTOR    = "choosenSector";
    public const string CHOSEN_MAP       = "chosenMap";
    public const string CALL_DONE        = "callDone";
}
