/// <summary>
/// What the menus started gameplay with (its type and map) and, once it is over, how it ended.
/// </summary>
public class GamePlayContext
{
    public GamePlayType gameplayType;
    public string mapId;
    public GamePlayResult gameResult = GamePlayResult.NONE;

    public GamePlayContext(GamePlayType pGameplayType, string pMapId)
    {
        gameplayType = pGameplayType;
        mapId = pMapId;
    }
}
