using System;
using System.Collections.Generic;

/// <summary>
/// Facts about the objects of the level data by their IDs: the robot type of each robot ID, how
/// high above its floor an object stands, and which ground tiles cover four cells.
/// </summary>
public static class GameElements
{
    /// <summary>
    /// Ground tiles that cover four cells; they are lifted a little so that they do not flicker
    /// against the tiles below. Sorted, for Array.BinarySearch.
    /// </summary>
    public static readonly int[] GROUND_4X_TILES = { 116, 117, 118, 119 };

    /// <summary>
    /// The robot IDs of each robot type, the type's own ID first.
    /// </summary>
    public static readonly Dictionary<int, int[]> ROBOT_TYPE_VARIANTS = new Dictionary<int, int[]>
    {
        { 2, new int[] { 2 } },
        { 19, new int[] { 19, 637, 638, 679, 946, 1090, 1104, 1105, 1106 } },
        { 85, new int[] { 85, 639, 640, 681, 945, 1091, 1102, 1103, 1239 } },
        { 280, new int[] { 280, 642, 680, 992, 1108 } },
        { 499, new int[] { 499 } },
        { 502, new int[] { 502, 991 } },
        { 930, new int[] { 930 } },
        { 938, new int[] { 938 } },
        { 1010, new int[] { 1010 } },
        { 1014, new int[] { 1014 } },
        { 1015, new int[] { 1015 } },
        { 1031, new int[] { 1031 } },
        { 10001, new int[] { 10001 } },
    };

    private static Dictionary<int, int> _robotTypeOfID;

    /// <summary>
    /// The robot type (the ID of the type's first robot) of a robot ID; any other ID is its own
    /// type.
    /// </summary>
    public static int getRobotTypeID(int pObjectID)
    {
        if (_robotTypeOfID == null)
        {
            _robotTypeOfID = new Dictionary<int, int>();
            foreach (KeyValuePair<int, int[]> lType in ROBOT_TYPE_VARIANTS)
                foreach (int lID in lType.Value)
                    _robotTypeOfID[lID] = lType.Key;
        }

        int lTypeID;
        return _robotTypeOfID.TryGetValue(pObjectID, out lTypeID) ? lTypeID : pObjectID;
    }

    /// <summary>
    /// How high above its floor an object stands: the player 0.52 (PlayerAnimationControl.updatePos
    /// puts him there, his avatar 0.52 below him); every other object of the level data stands on it.
    /// </summary>
    public static float getAddYForThisObject(int pObjectID)
    {
        return pObjectID == PropertiesController.ID_PLAYER ? 0.52f : 0f;
    }

    /// <summary>
    /// Objects whose throw hurts no robot: the energy cells that are carried to their slots.
    /// </summary>
    public static bool isSpecialThrowableObject(int pObjectID)
    {
        return Array.IndexOf(PropertiesController.CELLS, pObjectID) != -1;
    }
}
