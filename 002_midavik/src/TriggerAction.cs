/// <summary>
/// One action of a trigger (Draretra.Trigger): its id, name, type and description as the level
/// data gives them, the function it runs when started and the dispatcher of its events.
/// </summary>
public class TriggerAction
{
    public int actionId;
    public string actionName;
    public int actionType;
    public string actionDescription;

    public EventDispatcher eventDispatcher = new EventDispatcher();

    protected TriggerFunc _initFunc;

    public TriggerAction(int id, string name, int type, string description)
    {
        actionId = id;
        actionName = name;
        actionType = type;
        actionDescription = description;
    }

    /// <summary>
    /// Starts the action; an action without an init function does nothing here.
    /// </summary>
    public void c_init()
    {
        if (_initFunc != null)
            _initFunc();
    }
}
