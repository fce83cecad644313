/*
 * Declares the per-user achievement operations: loading rows from JSON arrays, counting rows,
 * checking a task's value against achievements, listing current, per-group, unseen or completed
 * ones, and marking one seen or rewarded.
 */
using System.Collections.Generic;

namespace midavik
{
	/// <summary>
	/// The achievements and the user's progress in them (Achievements).
	/// </summary>
	public interface IAchievements
	{
		void update(object[] json);
		int numRows();
		void CheckAchievement(Achievements.TASKTYPES task, string user_id, int value);
		List<Achievement> getCurrentList(string user_id, bool includeRace);
		Achievement getCurrentForGroup(int group_id, string user_id);
		List<Achievement> getUnseenCompleted(string user_id);
		bool hasNewCompleted(string user_id);
		int getNrOfCompleted(string user_id);
		void markAsSeen(string achievement_id, string user_id);
		void rewardAchievement(string achievement_id, string user_id);
		void checkFullFilledGoogleAchievements(string user_id);
	}
}
