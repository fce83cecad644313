namespace midavik
{
	/// <summary>
	/// The player's counters per task and map (Statistics); every change checks the achievements.
	/// </summary>
	public interface IStatistics
	{
		int GetValue(string task, string map_id, string user_id);
		void SetValue(Achievements.TASKTYPES task, string map_id, string user_id, int value);
		void SetValueIfMore(Achievements.TASKTYPES task, string map_id, string user_id, int value);
		void IncValue(Achievements.TASKTYPES task, string map_id, string user_id, int value);
		DataTable getSubset(string subset);
	}
}
