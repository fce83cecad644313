/*
 * Declares the reads and writes on played rounds: summed and best results per user, the last
 * round, the best round or stars on a map, the highest map, submission marks and inserting a
 * round.
 */
namespace midavik
{
	/// <summary>
	/// The rounds played (Rounds).
	/// </summary>
	public interface IRounds
	{
		int bestResultInSum(string user_id, string attribute, string sector_id = null);
		int resultInSum(string user_id, int submitted = -1);
		void markAllAsSubmitted(string user_id);
		Round getLastPlayed();
		Round getBestBefore(string map_id, int result_id = -1);
		Round getBestStarsBefore(string map_id, int result_id = -1);
		int HighestPlayedMap();
		void insert(string user_id, string map_id, string sector_id, int revives, int duration, int score, int stars, int combo, int multiplier, int humans, int hybrids, int loot, int crystals);
	}
}
