using System.Collections.Generic;

namespace midavik
{
	/// <summary>
	/// The game's balance settings (Settings).
	/// </summary>
	public interface ISettings
	{
		Dictionary<string, string> getAggregatedDictionary(List<string> connectors, string user_id, string slug = null);
		void update(string key, float value);
		void update(string[] json);
	}
}
