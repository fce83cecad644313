/// <summary>
/// The game-wide event dispatcher: one EventDispatcher shared through Instance, created on first
/// use and kept for the life of the application.
/// </summary>
public class GameGlobalEventDispatcher : EventDispatcher
{
	private static GameGlobalEventDispatcher _instance;

	public static GameGlobalEventDispatcher Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameGlobalEventDispatcher();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Lets callers test the dispatcher as they test engine objects: "if (dispatcher)".
	/// </summary>
	public static implicit operator bool(GameGlobalEventDispatcher dispatcher)
	{
		return dispatcher != null;
	}
}
