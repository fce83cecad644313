/*
 * Builds the in-game object for a bridge and hands its behaviour to BridgeLogic. On the first
 * construction, two static tables keyed by prefab id are filled: a list of grid offsets and a
 * height offset. Each instance copies its id's offsets and rotates them by its rotation. It parses
 * the cell slot and activator coordinates from dot-separated strings and passes all of them, with
 * the animation of its "bridge" child, to BridgeLogic. Its height is then snapped to its level
 * band plus the id's offset. The scriptable activate and deactivate triggers call openBridge with
 * true and false.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// Description of InteractiveBridge.
/// <summary>
/// Class InteractiveBridge is IInteractiveObject extension representing bridge logic
/// This is lift connected with interactive cell slots activator device and making lift part
/// of the basic Grid as soon as it will be risen
/// </summary>
public class InteractiveBridge : IInteractiveObject
{
    /// <summary>
    /// _bridgeLogic integrated logic for every lift specific group:
    /// animations, position changes, sounds and so on...
    /// </summary>
    private BridgeLogic _bridgeLogic;

    //this Cashe is creating, because notation maps are not obliterated to rotate grid values
    private static Dictionary<int, Int3[]> _changeableAreas;
    /// <summary>
    /// Height added on top of the level's base height, keyed by the same prefab ids as
    /// _changeableAreas. Both tables are static, so one fill serves every bridge instance.
    /// </summary>
    private static Dictionary<int, float> _yPos;

    /// <summary>
    /// Constructor represent InteractiveBridge object InGame it knows and has access on all publicly accessible
    /// features of InteractiveObject
    /// </summary>
    /// <param name="pId">object ID</param>
    /// <param name="pType">object Type</param>
    /// <param name="pRotation">object Rotation</param>
    /// <param name="pGameObject">object representation inside Unity Engine </param>
    public InteractiveBridge(int pId, int pType, int pRotation, GameObject pGameObject, bool pIsOpened,
        string pEncCellSlots, string pEncCellSlotActivators)
        : base(pId, pType, pRotation, pGameObject)
    {
        // Both tables are filled in the same call, so testing one is enough. An id outside 994 to
        // 998 makes the dictionary lookups below throw KeyNotFoundException.
        if (_changeableAreas == null)
        {
            initChangeableArea();
        }

        // The cached offsets are cloned first, so rotateGrid receives a copy of the array rather
        // than the static one shared by every bridge with the same id.
        _bridgeLogic = new BridgeLogic(pGameObject.transform.Find("bridge").animation, false, pIsOpened, this,
            BasicIntersection.rotateGrid((Int3[])_changeableAreas[pId].Clone(), pRotation),
            createInt3ArrayFromString(pEncCellSlots),
            createInt3ArrayFromString(pEncCellSlotActivators));
        Vector3 lPos = _gameObject.transform.position;
        // Levels are 5 world units apart and the cast truncates. For example, y = 11.2 gives
        // (int)2.24 = 2, so id 996 ends at y = 10 + 0.421 = 10.421.
        int _lLevelNumber = (int)(_gameObject.transform.position.y / 5);
        lPos.y = _lLevelNumber * 5 + _yPos[pId];
        _gameObject.transform.position = lPos;
    }

    /// <summary>
    /// Reads a flat dot-separated list of integers in groups of three. For "1.2.3.4.5.6.7" the loop
    /// takes (1,2,3) at i=0 and (4,5,6) at i=3, then stops at i=6 because 8 &gt;= 7, dropping the
    /// lone 7.
    /// </summary>
    private Int3[] createInt3ArrayFromString(string pEncData)
    {
        List<Int3> lList = new List<Int3>();
        // RemoveEmptyEntries means doubled dots are ignored, and an empty string gives an empty
        // array. Any non-numeric part makes int.Parse throw FormatException.
        string[] lSplitedInput = pEncData.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
        int lMax = lSplitedInput.Length;
        Int3 lInt3;
        for (int i = 0; i < lMax; i += 3)
        {
            // Stops at an incomplete trailing group instead of reading past the end of the array.
            if (i + 2 >= lMax)
            {
                break;
            }
            lInt3 = new Int3(int.Parse(lSplitedInput[i]), int.Parse(lSplitedInput[i + 1]),
                int.Parse(lSplitedInput[i + 2]));
            lList.Add(lInt3);
        }
        return lList.ToArray();
    }

    /*
	 * Please remember: This isn't allowed to use this function to initialise internalscripts
	 * This class must be created during XmlReading
	 * Becouse of that "initScripts" method is overwriten, and it only assigns reference ids
	 **/
    public override void initScripts(
        Dictionary<string, string> pData,
        Int3 pPos,
        bool pMultilevelingEnabled)
    {
        fillRefID(pData);
        assingRefId(pData);
    }

    /// <summary>
    /// Fills both static tables once, for ids 994 to 998. Each id gets a height offset and a list
    /// of offsets whose third coordinate is always zero.
    /// </summary>
    private void initChangeableArea()
    {
        _yPos = new Dictionary<int, float>();
        _yPos.Add(994, 0.4f);
        _yPos.Add(995, 0.4f);
        _yPos.Add(996, 0.421f);
        _yPos.Add(997, 0.425f);
        _yPos.Add(998, 0.425f);

        _changeableAreas = new Dictionary<int, Int3[]>();
        // Rows 0 to 2 across x 2 to 7, 18 entries in all.
        _changeableAreas.Add(994, new Int3[]{
                new Int3( 2, 0 ,0 ),
                new Int3( 3, 0 ,0 ),
                new Int3( 4, 0 ,0 ),
                new Int3( 5, 0 ,0 ),
                new Int3( 6, 0 ,0 ),
                new Int3( 7, 0 ,0 ),
                new Int3( 2, 1 ,0 ),
                new Int3( 3, 1 ,0 ),
                new Int3( 4, 1 ,0 ),
                new Int3( 5, 1 ,0 ),
                new Int3( 6, 1 ,0 ),
                new Int3( 7, 1 ,0 ),
                new Int3( 2, 2 ,0 ),
                new Int3( 3, 2 ,0 ),
                new Int3( 4, 2 ,0 ),
                new Int3( 5, 2 ,0 ),
                new Int3( 6, 2 ,0 ),
                new Int3( 7, 2 ,0 ),
            });
        // Same rows as 994 but across x 2 to 13, 36 entries in all.
        _changeableAreas.Add(995, new Int3[]{
                new Int3( 2, 0 ,0 ),
                new Int3( 3, 0 ,0 ),
                new Int3( 4, 0 ,0 ),
                new Int3( 5, 0 ,0 ),
                new Int3( 6, 0 ,0 ),
                new Int3( 7, 0 ,0 ),
                new Int3( 8, 0 ,0 ),
                new Int3( 9, 0 ,0 ),
                new Int3( 10, 0 ,0 ),
                new Int3( 11, 0 ,0 ),
                new Int3( 12, 0 ,0 ),
                new Int3( 13, 0 ,0 ),
                new Int3( 2, 1 ,0 ),
                new Int3( 3, 1 ,0 ),
                new Int3( 4, 1 ,0 ),
                new Int3( 5, 1 ,0 ),
                new Int3( 6, 1 ,0 ),
                new Int3( 7, 1 ,0 ),
                new Int3( 8, 1 ,0 ),
                new Int3( 9, 1 ,0 ),
                new Int3( 10, 1 ,0 ),
                new Int3( 11, 1 ,0 ),
                new Int3( 12, 1 ,0 ),
                new Int3( 13, 1 ,0 ),
                new Int3( 2, 2 ,0 ),
                new Int3( 3, 2 ,0 ),
                new Int3( 4, 2 ,0 ),
                new Int3( 5, 2 ,0 ),
                new Int3( 6, 2 ,0 ),
                new Int3( 7, 2 ,0 ),
                new Int3( 8, 2 ,0 ),
                new Int3( 9, 2 ,0 ),
                new Int3( 10, 2 ,0 ),
                new Int3( 11, 2 ,0 ),
                new Int3( 12, 2 ,0 ),
                new Int3( 13, 2 ,0 ),
            });
        // Extends towards negative x and y from the origin: columns 0 and -5 have three rows (0 to
        // -2), and columns -1 to -4 have four, 22 entries in all.
        _changeableAreas.Add(996, new Int3[]{
                new Int3( 0, 0 ,0 ),
                new Int3( 0, -1 ,0 ),
                new Int3( 0, -2 ,0 ),
                new Int3( -1, 0 ,0 ),
                new Int3( -1, -1 ,0 ),
                new Int3( -1, -2 ,0 ),
                new Int3( -1, -3 ,0 ),
                new Int3( -2, 0 ,0 ),
                new Int3( -2, -1 ,0 ),
                new Int3( -2, -2 ,0 ),
                new Int3( -2, -3 ,0 ),
                new Int3( -3, 0 ,0 ),
                new Int3( -3, -1 ,0 ),
                new Int3( -3, -2 ,0 ),
                new Int3( -3, -3 ,0 ),
                new Int3( -4, 0 ,0 ),
                new Int3( -4, -1 ,0 ),
                new Int3( -4, -2 ,0 ),
                new Int3( -4, -3 ,0 ),
                new Int3( -5, 0 ,0 ),
                new Int3( -5, -1 ,0 ),
                new Int3( -5, -2 ,0 ),
            });
        // Same pattern as 996, but columns -1 to -6 have four rows and column -7 has three, 30
        // entries in all.
        _changeableAreas.Add(997, new Int3[]{
                new Int3( 0, 0 ,0 ),
                new Int3( 0, -1 ,0 ),
                new Int3( 0, -2 ,0 ),
                new Int3( -1, 0 ,0 ),
                new Int3( -1, -1 ,0 ),
                new Int3( -1, -2 ,0 ),
                new Int3( -1, -3 ,0 ),
                new Int3( -2, 0 ,0 ),
                new Int3( -2, -1 ,0 ),
                new Int3( -2, -2 ,0 ),
                new Int3( -2, -3 ,0 ),
                new Int3( -3, 0 ,0 ),
                new Int3( -3, -1 ,0 ),
                new Int3( -3, -2 ,0 ),
                new Int3( -3, -3 ,0 ),
                new Int3( -4, 0 ,0 ),
                new Int3( -4, -1 ,0 ),
                new Int3( -4, -2 ,0 ),
                new Int3( -4, -3 ,0 ),
                new Int3( -5, 0 ,0 ),
                new Int3( -5, -1 ,0 ),
                new Int3( -5, -2 ,0 ),
                new Int3( -5, -3 ,0 ),
                new Int3( -6, 0 ,0 ),
                new Int3( -6, -1 ,0 ),
                new Int3( -6, -2 ,0 ),
                new Int3( -6, -3 ,0 ),
                new Int3( -7, 0 ,0 ),
                new Int3( -7, -1 ,0 ),
                new Int3( -7, -2 ,0 ),
            });
        // Same pattern again, but columns -1 to -10 have four rows and column -11 has three, 46
        // entries in all.
        _changeableAreas.Add(998, new Int3[]{
                new Int3( 0, 0 ,0 ),
                new Int3( 0, -1 ,0 ),
                new Int3( 0, -2 ,0 ),
                new Int3( -1, 0 ,0 ),
                new Int3( -1, -1 ,0 ),
                new Int3( -1, -2 ,0 ),
                new Int3( -1, -3 ,0 ),
                new Int3( -2, 0 ,0 ),
                new Int3( -2, -1 ,0 ),
                new Int3( -2, -2 ,0 ),
                new Int3( -2, -3 ,0 ),
                new Int3( -3, 0 ,0 ),
                new Int3( -3, -1 ,0 ),
                new Int3( -3, -2 ,0 ),
                new Int3( -3, -3 ,0 ),
                new Int3( -4, 0 ,0 ),
                new Int3( -4, -1 ,0 ),
                new Int3( -4, -2 ,0 ),
                new Int3( -4, -3 ,0 ),
                new Int3( -5, 0 ,0 ),
                new Int3( -5, -1 ,0 ),
                new Int3( -5, -2 ,0 ),
                new Int3( -5, -3 ,0 ),
                new Int3( -6, 0 ,0 ),
                new Int3( -6, -1 ,0 ),
                new Int3( -6, -2 ,0 ),
                new Int3( -6, -3 ,0 ),
                new Int3( -7, 0 ,0 ),
                new Int3( -7, -1 ,0 ),
                new Int3( -7, -2 ,0 ),
                new Int3( -7, -3 ,0 ),
                new Int3( -8, 0 ,0 ),
                new Int3( -8, -1 ,0 ),
                new Int3( -8, -2 ,0 ),
                new Int3( -8, -3 ,0 ),
                new Int3( -9, 0 ,0 ),
                new Int3( -9, -1 ,0 ),
                new Int3( -9, -2 ,0 ),
                new Int3( -9, -3 ,0 ),
                new Int3( -10, 0 ,0 ),
                new Int3( -10, -1 ,0 ),
                new Int3( -10, -2 ,0 ),
                new Int3( -10, -3 ,0 ),
                new Int3( -11, 0 ,0 ),
                new Int3( -11, -1 ,0 ),
                new Int3( -11, -2 ,0 ),
            });
    }

    /* methods that helps bridge show/hide works*/
    public override void scriptableTriggerOnActivate()
    {
        // Passing true raises or opens the bridge through BridgeLogic. The deactivate trigger
        // below passes false.
        _bridgeLogic.openBridge(true);
    }

    public override void scriptableTriggerOnDeactivate()
    {
        _bridgeLogic.openBridge(false);
    }
}
