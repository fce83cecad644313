/*
 * Records per-user achievement progress and completion in one table keyed by achievement id and
 * user id.
 */
using System;
using System.Collections.Generic;

namespace midavik
{
	public class UserAchievements : BaseTable
	{	
		public UserAchievements()
		{
			name 	= 	TABLENAMES.userachievements.ToString();
			fields 	= 	new string[] { "_id", "user_id", "complete", "value", "seen", "collected" };
			types   =   new Dictionary<string, SQLite.TYPES>() {
                            {"complete", SQLite.TYPES.INTEGER},
                            {"value", SQLite.TYPES.INTEGER},
                            {"seen", SQLite.TYPES.INTEGER},
                            {"collected", SQLite.TYPES.INTEGER}
                        };
			index	= 	new string[] { "_id", "user_id", "complete" };
		}

        /// <summary>
        /// Writes only _id, user_id and value; when a uniqueness conflict replaces an existing row,
        /// SQLite deletes it first, so complete and the other unlisted columns fall back to their
        /// defaults.
        /// </summary>
        public void update(string achievement_id, string user_id, int value)
        {
            var sql = "INSERT OR REPLACE INTO \"" + name + "\"(\"_id\", \"user_id\", \"value\") VALUES (\"" + escape(achievement_id) + "\", \"" + escape(user_id) + "\", \"" + value + "\")";
            SQLite.Instance.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Sets complete to 1 the same way, so a replaced row loses its stored value.
        /// </summary>
        public void doComplete(string achievement_id, string user_id)
        {
            var sql = "INSERT OR REPLACE INTO \"" + name + "\"(\"_id\", \"user_id\", \"complete\") VALUES (\"" + escape(achievement_id) + "\", \"" + escape(user_id) + "\", \"1\")";
            SQLite.Instance.ExecuteNonQuery(sql);
        }

        private static string escape(string value)
        {
            return value == null ? null : value.Replace("\"", "\"\"");
        }
	}
}
