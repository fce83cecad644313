using UnityEngine;

/// <summary>
/// Reserves grid cells for moving objects (robots, NPCs): a cell is reserved by writing the
/// object's ID into the level grid, and set free by writing 0. With pWithInteractiveObject the
/// cell's interactive object is set (or cleared) and checked as well.
/// </summary>
public class GridReservationManager
{
    private static GridReservationManager _meInstance;

    public static GridReservationManager getInstance()
    {
        if (_meInstance == null)
            _meInstance = new GridReservationManager();

        return _meInstance;
    }

    /// <summary>
    /// A cell inside the level may be taken when it is empty, or when it already holds pID (and,
    /// with pWithInteractiveObject, no object or pGameObject itself).
    /// </summary>
    public bool cheackIfIMayFillTileWithMe(int pID, int pX, int pZ, int pLevel, GameObject pGameObject, bool pWithInteractiveObject = true)
    {
        LevelGridControl lLevelGridControl = LevelGridControl.getInstance();
        if (!lLevelGridControl.isTileInsideLevel(pX, pZ))
            return false;

        GroundLevel lGroundLevel = lLevelGridControl.getGroundLevel(pLevel);
        if (lGroundLevel == null)
            return false;

        int lGridValue = lGroundLevel.getLevelGridValueAtPosition(pX, pZ);
        if (lGridValue == 0)
            return true;

        if (lGridValue != pID)
            return false;

        if (!pWithInteractiveObject)
            return true;

        GameObject lOccupant = lGroundLevel.getGameObject(pX, pZ);
        return lOccupant == null || lOccupant == pGameObject;
    }

    /// <summary>
    /// pID 0 sets the cell free; any other ID reserves it when cheackIfIMayFillTileWithMe allows.
    /// Returns whether the cell was written.
    /// </summary>
    public bool fillTileWithMe(int pID, int pX, int pZ, int pLevel, GameObject pGameObject, bool pWithInteractiveObject = true)
    {
        LevelGridControl lLevelGridControl = LevelGridControl.getInstance();
        if (!lLevelGridControl.isTileInsideLevel(pX, pZ))
            return false;

        GroundLevel lGroundLevel = lLevelGridControl.getGroundLevel(pLevel);
        if (lGroundLevel == null)
            return false;

        if (pID == 0)
        {
            lGroundLevel.fillLevelGrid(pX, pZ, 0);
            if (pWithInteractiveObject && lGroundLevel.getGameObject(pX, pZ) == pGameObject)
                lGroundLevel.fillInteractiveObject(pX, pZ, null);
            return true;
        }

        if (!cheackIfIMayFillTileWithMe(pID, pX, pZ, pLevel, pGameObject, pWithInteractiveObject))
            return false;

        lGroundLevel.fillLevelGrid(pX, pZ, pID);
        if (pWithInteractiveObject)
            lGroundLevel.fillInteractiveObject(pX, pZ, pGameObject);
        return true;
    }
}
