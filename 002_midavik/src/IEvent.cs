/// <summary>
/// An event queued by MTEventManager; its name picks the handlers.
/// </summary>
public interface IEvent
{
	string GetName();
}
