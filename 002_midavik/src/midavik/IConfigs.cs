namespace midavik
{
	/// <summary>
	/// Key/value store of the game's configuration and state flags (Configs).
	/// </summary>
	public interface IConfigs
	{
		Config getByKey(string key, string defaultValue = null);
		void update(string key, string value);
	}
}
