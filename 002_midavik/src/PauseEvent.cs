/// <summary>
/// The event ContextPausingManager dispatches when the game pauses or goes on: its first data is
/// whether the game is now paused; it also tells whether the pause is the one of the game's end or
/// of a lift ride.
/// </summary>
public class PauseEvent : CustomEvent
{
    private bool _isPauseOnGameOver;
    private bool _isPauseOnUsingLift;

    public PauseEvent(string pEventName) : base(pEventName)
    {
    }

    public bool isPaused
    {
        get
        {
            object lPaused = getDataAt(0);
            return lPaused is bool && (bool)lPaused;
        }
    }

    public bool isPauseOnGameOver
    {
        get { return _isPauseOnGameOver; }
    }

    public bool isPauseOnUsingLift
    {
        get { return _isPauseOnUsingLift; }
    }

    public void setPauseOnGameOver(bool pIsPauseOnGameOver)
    {
        _isPauseOnGameOver = pIsPauseOnGameOver;
    }

    public void setPauseOnUsingLift(bool pIsPauseOnUsingLift)
    {
        _isPauseOnUsingLift = pIsPauseOnUsingLift;
    }
}
