/// <summary>
/// Holds two jagged int grids and one IInteractiveObject; the constructor leaves both grids null.
/// </summary>
public class GameObjectReservationStructure
{
    public int[][] releasedTiles;
    public int[][] reservedTiles;
    public IInteractiveObject releasedIInteractiveObjects;

    public GameObjectReservationStructure()
    {
        releasedTiles = null;
        reservedTiles = null;
    }
}
