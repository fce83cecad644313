using System.Collections.Generic;

namespace midavik
{
	/// <summary>
	/// The achievements, in groups: each group is a chain of goals (group_order 1..group_count) on
	/// one task, and the player works on the first goal of a chain not yet collected. A goal is
	/// complete once the player's statistic for its task (on its map, or over all maps) reaches
	/// the target; completing, seeing and collecting are kept per user in userachievements.
	/// </summary>
	public class Achievements : BaseTable, IAchievements
	{
		/// <summary>
		/// Type of the achievements listed only once all sectors are complete.
		/// </summary>
		private const string RACE_TYPE = "race";

		public enum TASKTYPES
		{
			combo_multiplier,
			combo_score,
			completed_with_full_health,
			completed_with_full_health_and_shield,
			completed_without_beams,
			completed_without_beamtraps,
			completed_without_bulldozers,
			completed_without_chargers,
			completed_without_damage,
			completed_without_explosive_boxes,
			completed_without_explosives,
			completed_without_quest_failed,
			completed_without_scout_advanced,
			completed_without_scouts,
			contribution_medals,
			crystals_collected,
			die_after_revive,
			die_by_acid,
			die_by_beamtrap,
			die_by_explosion,
			die_by_thrust_into_explosive,
			error_free_levels,
			error_free_levels_on_level,
			humans_rescued,
			hybrids_disabled,
			hybrids_disabled_by_air,
			hybrids_disabled_by_crystal,
			hybrids_disabled_by_earth,
			hybrids_disabled_by_fire,
			hybrids_disabled_by_special_object,
			hybrids_disabled_by_throwing,
			hybrids_disabled_by_thrust,
			hybrids_disabled_by_water,
			hybrids_drained,
			objects_destroyed_attack,
			objects_destroyed_by_thrust,
			objects_destroyed_total,
			perfect_sectors_total,
			rare_found,
			revive_after_death,
			revives_mission,
			sectors_complete,
			stars_mission,
			stars_total,
			start_equip_replaced,
			t1_rare_slots,
			t2_rare_slots,
			t3_rare_slots,
			uncommon_found,
			uncommon_slots
		}

		public Achievements()
		{
			name = TABLENAMES.achievements.ToString();
			fields = new string[] { "_id", "name", "title", "description", "image", "slug", "type", "map_id", "group_id", "group_order", "group_count",
				"reward_crystals", "offset", "target", "task_type", "hidden", "hide_progress_after_completion" };
			types = new Dictionary<string, SQLite.TYPES>
			{
				{"group_id", SQLite.TYPES.INTEGER},
				{"group_order", SQLite.TYPES.INTEGER},
				{"group_count", SQLite.TYPES.INTEGER},
				{"reward_crystals", SQLite.TYPES.INTEGER},
				{"offset", SQLite.TYPES.INTEGER},
				{"target", SQLite.TYPES.INTEGER},
				{"hidden", SQLite.TYPES.INTEGER},
				{"hide_progress_after_completion", SQLite.TYPES.INTEGER}
			};
			index = new string[] { "_id", "group_id", "task_type" };
		}

		/// <summary>
		/// Inactive records are deleted, known ones updated and new ones inserted; progress kept
		/// for achievements no longer in the table is dropped.
		/// </summary>
		public void update(object[] json)
		{
			foreach (Dictionary<string, object> data in json)
			{
				if (data.ContainsKey("status") && (data["status"] as string) == "inactive")
				{
					this.Delete("_id", data["_id"]);
				}
				else if (hasData("_id", data["_id"]))
				{
					UpdateJSON(data, "_id");
				}
				else
				{
					InsertJSON(data);
				}
			}

			string sql = string.Format("DELETE FROM \"{0}\" WHERE \"_id\" NOT IN (SELECT \"_id\" FROM \"{1}\")", TABLENAMES.userachievements, TABLENAMES.achievements);
			SQLite.Instance.ExecuteNonQuery(sql);
		}

		/// <summary>
		/// Completes every goal of the task that the user's statistic now reaches. The statistic is
		/// read as the achievement screen shows it: per map, or over all maps ("NULL"); the value
		/// just recorded is already part of it.
		/// </summary>
		public void CheckAchievement(TASKTYPES task, string user_id, int value)
		{
			IStatistics statistics = SQLite.Instance.Statistics;
			foreach (Achievement achievement in getForUser(user_id, "a.\"task_type\"=@task", "@task", task.ToString()))
			{
				if (achievement.complete > 0)
				{
					continue;
				}
				string mapid = string.IsNullOrEmpty(achievement.map_id) || achievement.map_id == "0" ? "NULL" : achievement.map_id;
				if (statistics.GetValue(achievement.task_type, mapid, user_id) >= achievement.target)
				{
					SQLite.Instance.UserAchievements.doComplete(achievement._id, user_id);
				}
			}
		}

		/// <summary>
		/// The current goal of every group, in group order; race achievements only when asked for,
		/// hidden ones only once complete.
		/// </summary>
		public List<Achievement> getCurrentList(string user_id, bool includeRace)
		{
			List<Achievement> list = new List<Achievement>();
			foreach (List<Achievement> group in groups(getForUser(user_id, null, null, null)))
			{
				Achievement current = currentOf(group);
				if (current.type == RACE_TYPE && !includeRace)
				{
					continue;
				}
				if (current.hidden > 0 && current.complete == 0)
				{
					continue;
				}
				list.Add(current);
			}
			return list;
		}

		/// <summary>
		/// The first goal of the group not yet collected, or its last goal once all are collected;
		/// null for an unknown group.
		/// </summary>
		public Achievement getCurrentForGroup(int group_id, string user_id)
		{
			List<Achievement> group = getForUser(user_id, "a.\"group_id\"=@group", "@group", group_id);
			return group.Count == 0 ? null : currentOf(group);
		}

		public List<Achievement> getUnseenCompleted(string user_id)
		{
			return getForUser(user_id, "IFNULL(u.\"complete\", 0) > 0 AND IFNULL(u.\"seen\", 0) = 0", null, null);
		}

		/// <summary>
		/// True when a completed goal waits to be collected.
		/// </summary>
		public bool hasNewCompleted(string user_id)
		{
			return getForUser(user_id, "IFNULL(u.\"complete\", 0) > 0 AND IFNULL(u.\"collected\", 0) = 0", null, null).Count > 0;
		}

		public int getNrOfCompleted(string user_id)
		{
			return getForUser(user_id, "IFNULL(u.\"complete\", 0) > 0", null, null).Count;
		}

		public void markAsSeen(string achievement_id, string user_id)
		{
			setUserFlag("seen", achievement_id, user_id);
		}

		/// <summary>
		/// Collects a completed goal once: the user gets its crystals and the goal is marked
		/// collected. A goal not complete, or already collected, gives nothing.
		/// </summary>
		public void rewardAchievement(string achievement_id, string user_id)
		{
			List<Achievement> found = getForUser(user_id, "a.\"_id\"=@id", "@id", achievement_id);
			if (found.Count == 0 || found[0].complete == 0 || found[0].collected > 0)
			{
				return;
			}
			setUserFlag("collected", achievement_id, user_id);
			SQLite.Instance.Users.alterCrystals(user_id, found[0].reward_crystals);
		}

		/// <summary>
		/// Reports to Google Play the progress made on its achievements while not signed in: the
		/// statistics over all maps of the tasks that Statistics.IncValue reports as it counts.
		/// </summary>
		public void checkFullFilledGoogleAchievements(string user_id)
		{
			Dictionary<TASKTYPES, string[]> googleAchievements = new Dictionary<TASKTYPES, string[]>
			{
				{TASKTYPES.crystals_collected, new string[] {"achievement_crystal_clear"}},
				{TASKTYPES.hybrids_disabled_by_crystal, new string[] {"achievement_i_can_tap"}},
				{TASKTYPES.hybrids_disabled, new string[] {"achievement_bye_bye_hybrids", "achievement_bye_bye_hybrids_ii"}},
				{TASKTYPES.hybrids_drained, new string[] {"achievement_down_the_drain"}},
				{TASKTYPES.objects_destroyed_total, new string[] {"achievement_vandalizer"}},
				{TASKTYPES.humans_rescued, new string[] {"achievement_lifesaver"}}
			};

			IStatistics statistics = SQLite.Instance.Statistics;
			foreach (KeyValuePair<TASKTYPES, string[]> entry in googleAchievements)
			{
				int value = statistics.GetValue(entry.Key.ToString(), "NULL", user_id);
				if (value <= 0)
				{
					continue;
				}
				foreach (string gpId in entry.Value)
				{
					SA_Singleton<GooglePlayManager>.instance.IncrementAchievement(gpId, value);
				}
			}
		}

		/// <summary>
		/// Achievements with the user's state, ordered by group and place in the group; the
		/// condition (over a = achievements, u = the user's state) takes one optional parameter.
		/// </summary>
		private List<Achievement> getForUser(string user_id, string condition, string parameter, object value)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("@user", user_id);
			if (parameter != null)
			{
				parameters.Add(parameter, value);
			}

			string sql = "SELECT a.*, @user AS \"user_id\", IFNULL(u.\"complete\", 0) AS \"complete\", IFNULL(u.\"value\", 0) AS \"value\"," +
				" IFNULL(u.\"seen\", 0) AS \"seen\", IFNULL(u.\"collected\", 0) AS \"collected\"" +
				" FROM \"" + name + "\" a LEFT JOIN (SELECT \"_id\", MAX(\"complete\") AS \"complete\", MAX(\"value\") AS \"value\"," +
				" MAX(\"seen\") AS \"seen\", MAX(\"collected\") AS \"collected\" FROM \"" + TABLENAMES.userachievements + "\"" +
				" WHERE \"user_id\"=@user GROUP BY \"_id\") u ON a.\"_id\" = u.\"_id\"" +
				(condition != null ? " WHERE " + condition : "") +
				" ORDER BY a.\"group_id\" ASC, a.\"group_order\" ASC";

			List<Achievement> list = new List<Achievement>();
			foreach (DataRow row in SQLite.Instance.ExecuteQuery(sql, parameters).Rows)
			{
				list.Add(row.ToObject<Achievement>());
			}
			return list;
		}

		private static List<List<Achievement>> groups(List<Achievement> ordered)
		{
			List<List<Achievement>> result = new List<List<Achievement>>();
			foreach (Achievement achievement in ordered)
			{
				if (result.Count == 0 || result[result.Count - 1][0].group_id != achievement.group_id)
				{
					result.Add(new List<Achievement>());
				}
				result[result.Count - 1].Add(achievement);
			}
			return result;
		}

		private static Achievement currentOf(List<Achievement> group)
		{
			foreach (Achievement achievement in group)
			{
				if (achievement.collected == 0)
				{
					return achievement;
				}
			}
			return group[group.Count - 1];
		}

		/// <summary>
		/// Sets seen or collected on the user's progress rows of the achievement.
		/// </summary>
		private void setUserFlag(string flag, string achievement_id, string user_id)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("@id", achievement_id);
			parameters.Add("@user", user_id);
			SQLite.Instance.ExecuteNonQuery("UPDATE \"" + TABLENAMES.userachievements + "\" SET \"" + flag + "\"=1, \"updated\"=CURRENT_TIMESTAMP" +
				" WHERE \"_id\"=@id AND \"user_id\"=@user", parameters);
		}
	}
}
