/// <summary>
/// How a round of gameplay ended; NONE while it has not ended.
/// </summary>
public enum GamePlayResult
{
    NONE,
    WIN,
    FAIL,
    USER_QUIT,
}
