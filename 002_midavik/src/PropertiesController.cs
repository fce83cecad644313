using System;

/// <summary>
/// The object IDs of the level data, grouped by what the objects are, and the helpers that read
/// the bit flags of the level data. The groups searched with Array.BinarySearch are kept sorted.
/// </summary>
public static class PropertiesController
{
    #region Interactive types (the "it" field of the level data)
    public const int TYPE_ENEMY = 1;
    public const int TYPE_NPC = 4;
    public const int TYPE_PLAYER = 5;
    public const int TYPE_SIMPLE_ELEMENT = 6;
    public const int TYPE_TRIGGER_GROUND = 11;
    public const int TYPE_VALVE = 12;
    public const int TYPE_TRAP = 13;

    public const int ID_PLAYER = 9;
    #endregion

    #region Ground
    public static readonly int[] IDS_GROUND = { 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119 };
    #endregion

    #region Characters
    /// <summary>
    /// Every robot ID: the robot types and their variants (see GameElements.getRobotTypeID).
    /// </summary>
    public static readonly int[] IDS_ENEMY = { 2, 19, 85, 280, 499, 502, 637, 638, 639, 640, 642, 679, 680, 681, 930, 938, 945, 946, 990, 991, 992, 1010, 1014, 1015, 1031, 1090, 1091, 1102, 1103, 1104, 1105, 1106, 1108, 1239, 10001 };
    public static readonly int[] IDS_NPC = { 40, 41, 42, 43, 44, 45 };
    public static readonly int[] IDS_MALE_NPC = { 40, 41, 42 };
    public static readonly int[] IDS_FEMALE_NPC = { 43, 44, 45 };
    public static readonly int[] IDS_DUMMIES_FOR_LAYERS = { 682 };
    public static readonly int id_ambush = 1074;
    #endregion

    #region Lifts, bridges and their cells
    public static readonly int[] IDS_LIFTS = { 943, 944, 1039, 1040, 1078, 1079 };
    public static readonly int[] IDS_BRIDGE = { 994, 995, 996, 997, 998 };
    public static readonly int[] LIFT_ACTIVATORS = { 949 };
    public static readonly int[] CELL_SLOTS_ACTIVATORS = { 950 };
    public static readonly int[] LIFT_AND_BRIDGE_CELL_SLOTS = { 953 };
    public static readonly int[] CELLS = { 1001, 1002, 1003 };
    #endregion

    #region Shield devices
    public static readonly int[] SHIELD_GENERATORS = { 960 };
    public static readonly int[] SHIELD_OVERCHARGER = { 961 };
    public static readonly int[] SHIELD_NODE = { 962 };
    #endregion

    #region Traps, doors and devices
    public static readonly int[] IDS_TRAPS = { 20, 21 };
    public static readonly int[] IDS_MOVABLE_TRAPS = { 1018, 1019, 1020 };
    public static readonly int[] IDS_DOORS_ONLY_FOR_LAYERS = { 50, 51 };
    public static readonly int[] MIRRORS = { 55 };
    public static readonly int[] IDS_EXPLOSIVES_ONLY_FOR_LAYERS = { 60 };
    public static readonly int[] IDS_DROPS_ONLY_FOR_LAYERS = { 65, 297, 298 };
    public static readonly int[] IDS_NPCS_MACHINES_ONLY_FOR_LAYERS_01 = { 70 };
    public static readonly int[] IDS_NPCS_MACHINES_ONLY_FOR_LAYERS_02 = { 71 };
    public static readonly int[] IDS_NPCS_MACHINES_ONLY_FOR_LAYERS_ALL = { 70, 71 };
    public static readonly int[] IDS_VALVES_ONLY_FOR_LAYERS = { 75 };
    public static readonly int[] IDS_ENERGY_COLLECTORS_ONLY_FOR_LAYERS = { 80 };
    public static readonly int[] IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS = { 81, 82 };
    #endregion

    #region Simple elements
    /// <summary>
    /// The objects placed as simple elements: crates, walls, machines, energy knots, oil barrels…
    /// </summary>
    public static readonly int[] IDS_SIMPLE_ELEMENT = { 1, 6, 255, 256, 257, 258, 259, 260, 261, 262, 263, 264, 265, 266, 267, 268, 276, 354, 501, 626, 629, 631, 634, 656, 682, 683, 690, 702, 709, 733, 735, 999, 1009, 1059, 1061, 1062 };
    public static readonly int[] IDS_ENERGY_KNOTS = { 6, 501, 1009, 1059 };
    public static readonly int[] IDS_OIL_BARRELS = { 690 };
    public static readonly int[] IDS_ONFIRE_ONLY_FOR_LAYERS = { 626, 629 };
    public static readonly int[] HEAVY_OBJECTS_WITH_ADDITIONAL_PARAMETERS_IN_SIMPLE_ELEMENT_GUI = { 702, 709 };
    #endregion

    #region Decorations
    public static readonly int[] IDS_GLOWING_OBJECTS = { 169, 170 };
    public static readonly int[] IDS_FIRE_ENVIRO_OBJECTS = { 176, 177, 178 };
    public static readonly int[] IDS_PDA_ONLY_FOR_LAYERS = { 242 };
    #endregion

    /// <summary>
    /// The interactive type of an object ID, used when the level data gives none.
    /// </summary>
    public static int determineTypeOfObject(int pObjectID)
    {
        if (pObjectID == ID_PLAYER)
            return TYPE_PLAYER;
        if (Array.BinarySearch(IDS_ENEMY, pObjectID) > -1)
            return TYPE_ENEMY;
        if (Array.BinarySearch(IDS_NPC, pObjectID) > -1)
            return TYPE_NPC;
        if (Array.IndexOf(IDS_TRIGGER_GROUNDS_ONLY_FOR_LAYERS, pObjectID) != -1)
            return TYPE_TRIGGER_GROUND;
        if (Array.IndexOf(IDS_VALVES_ONLY_FOR_LAYERS, pObjectID) != -1)
            return TYPE_VALVE;
        if (Array.BinarySearch(IDS_TRAPS, pObjectID) > -1)
            return TYPE_TRAP;

        return TYPE_SIMPLE_ELEMENT;
    }

    /// <summary>
    /// The 32 bits of pValue, lowest first: element i is true when bit i is set.
    /// </summary>
    public static bool[] intToByteArray(int pValue)
    {
        bool[] lBits = new bool[32];
        for (int i = 0; i < lBits.Length; i++)
            lBits[i] = (pValue & (1 << i)) != 0;

        return lBits;
    }

    /// <summary>
    /// Whether bit pBit is set in the number written in pMask; a mask that is not a number has no
    /// bit set.
    /// </summary>
    public static bool isSetFlagInBytesMask(string pMask, int pBit)
    {
        int lMask;
        if (!int.TryParse(pMask, out lMask))
            return false;

        return intToByteArray(lMask)[pBit];
    }
}
