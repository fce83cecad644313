/// <summary>
/// An action that an FScheduler runs in turn: perform starts it, and it dispatches ACTION_END
/// when it is done, which lets the scheduler go on to the next action.
/// </summary>
public abstract class IActionForSheduler : EventDispatcher
{
    public const string ACTION_END = "action_end";

    /// <summary>
    /// While true, the scheduler asks performCheckReady again every frame until it answers true.
    /// </summary>
    public bool repeatUntilReady;

    /// <summary>
    /// Seconds the action waits after its last play before it ends; zero or less ends it at once.
    /// </summary>
    protected float _delayBeforeNextAction;

    public virtual void perform()
    {
    }

    /// <summary>
    /// Starts the action; true means it is already done and the scheduler goes on at once.
    /// </summary>
    public virtual bool performCheckReady()
    {
        perform();
        return false;
    }

    public virtual void pause()
    {
    }

    public virtual void resume()
    {
    }

    public virtual void stop()
    {
    }

    public virtual void destroy()
    {
    }
}
