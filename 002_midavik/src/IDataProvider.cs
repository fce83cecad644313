using midavik;

/// <summary>
/// The game's local data: every table, the version check that builds them and the flag of a
/// failed database hash check (SQLite).
/// </summary>
public interface IDataProvider
{
	IConfigs Configs { get; }
	IMaps Maps { get; }
	IRounds Rounds { get; }
	ISettings Settings { get; }
	IStatistics Statistics { get; }
	IItems Items { get; }
	IAchievements Achievements { get; }
	ISectors Sectors { get; }
	IUsers Users { get; }

	void checkVersion(bool forceReset = false);
	bool QueryDBHashFailFlag();
}
