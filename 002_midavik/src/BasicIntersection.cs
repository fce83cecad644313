using System.Collections.Generic;

/// <summary>
/// The cells an object of the level data takes: offsets (x, y = the grid's z, z = floors up) from
/// the cell it stands on, turned by its rotation in quarter turns.
/// </summary>
public static class BasicIntersection
{
    /// <summary>
    /// Objects that take more than their own cell, unturned; every other object takes only its
    /// own cell. The movable traps take their rail: two rows as long as the rail.
    /// </summary>
    private static readonly Dictionary<int, Int3[]> _AREAS = new Dictionary<int, Int3[]>
    {
        { 1018, railArea(2) },
        { 1019, railArea(3) },
        { 1020, railArea(4) },
    };

    public static Int3[] determineGrid(int pObjectID, int pRotation)
    {
        Int3[] lArea;
        if (!_AREAS.TryGetValue(pObjectID, out lArea))
            return new Int3[] { new Int3(0, 0, 0) };

        return rotateGrid(lArea, pRotation);
    }

    /// <summary>
    /// Turns the offsets by pRotation quarter turns the way Transform.Rotate(Vector3.up, 90) turns
    /// an object: (x, y) becomes (y, -x) for each turn. The floor offset z stays.
    /// </summary>
    public static Int3[] rotateGrid(Int3[] pArea, int pRotation)
    {
        int lTurns = ((pRotation % 4) + 4) % 4;
        Int3[] lRotated = new Int3[pArea.Length];

        for (int i = 0; i < pArea.Length; i++)
        {
            Int3 lCell = pArea[i];
            for (int t = 0; t < lTurns; t++)
                lCell = new Int3(lCell.y, -lCell.x, lCell.z);

            lRotated[i] = lCell;
        }

        return lRotated;
    }

    private static Int3[] railArea(int pLength)
    {
        Int3[] lArea = new Int3[pLength * 2];
        for (int i = 0; i < pLength; i++)
        {
            lArea[i * 2] = new Int3(0, i, 0);
            lArea[i * 2 + 1] = new Int3(1, i, 0);
        }

        return lArea;
    }
}
