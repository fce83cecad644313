using System;
using System.Collections.Generic;

namespace midavik
{
	public class Statistics : BaseTable, IStatistics
	{
		private static Dictionary<string, int> bfn;

		public Statistics()
		{
			name 	= 	TABLENAMES.statistics.ToString();
			fields 	= 	new string[] { "task", "value", "map_id", "user_id" };
			types   =   new Dictionary<string, SQLite.TYPES>() {
                            {"value", SQLite.TYPES.NUMERIC}
                        };
			index	= 	new string[] {};
		}

        public int GetValue(string task, string map_id, string user_id)
        {
            var sql = string.Empty;
            sql = string.Format("SELECT * FROM {0} WHERE task='{1}' AND map_id='{2}' AND user_id='{3}'", name, Escape(task), Escape(map_id), Escape(user_id));
            DataTable dt = SQLite.Instance.ExecuteQuery(sql);
            if (dt.Rows.Count == 0)
            {
                return 0;
            }
            return (int)dt.Rows[0]["value"];
        }

        private void CreateRow(Achievements.TASKTYPES task, string map_id, string user_id)
        {
            var sql = string.Empty;
            sql = string.Format("SELECT id FROM {0} WHERE task='{1}' AND user_id='{2}' AND map_id='{3}'", name, task, Escape(user_id), Escape(map_id));
            DataTable dt = SQLite.Instance.ExecuteQuery(sql);
            if (dt.Rows.Count == 0)
            {
                sql = string.Format("INSERT INTO {0} (created,updated,task,user_id,map_id,value) VALUES (CURRENT_TIMESTAMP,CURRENT_TIMESTAMP,'{1}','{2}','{3}',0)", name, task, Escape(user_id), Escape(map_id));
                SQLite.Instance.ExecuteQuery(sql);
            }
        }

        private void EditRow(Achievements.TASKTYPES task, string map_id, string user_id, int value, string op)
        {
            var sql = string.Empty;
            switch(op)
            {
                case "SET":
                    sql = string.Format("UPDATE {0} SET updated=CURRENT_TIMESTAMP, value={1} WHERE task='{2}' AND user_id='{3}' AND map_id='{4}'", name, value, task, Escape(user_id), Escape(map_id));
                    break;
                case "SGT":
                    sql = string.Format("UPDATE {0} SET updated=CURRENT_TIMESTAMP, value={1} WHERE value<{1} AND task='{2}' AND user_id='{3}' AND map_id='{4}'", name, value, task, Escape(user_id), Escape(map_id));
                    break;
                case "SLT":
                    sql = string.Format("UPDATE {0} SET updated=CURRENT_TIMESTAMP, value={1} WHERE value>{1} AND task='{2}' AND user_id='{3}' AND map_id='{4}'", name, value, task, Escape(user_id), Escape(map_id));
                    break;
                case "INC":
                    sql = string.Format("UPDATE {0} SET updated=CURRENT_TIMESTAMP, value=value+{1} WHERE task='{2}' AND user_id='{3}' AND map_id='{4}'", name, value, task, Escape(user_id), Escape(map_id));
                    break;
                default:
                    return;
            }

            SQLite.Instance.ExecuteQuery(sql);
        }

        public void SetValue(Achievements.TASKTYPES task, string map_id, string user_id, int value)
        {
            CreateRow(task, map_id, user_id);
            EditRow(task, map_id, user_id, value, "SET");

            if (map_id != "NULL")
            {
                CreateRow(task, "NULL", user_id);
                EditRow(task, "NULL", user_id, value, "SET");
            }

            Facade.InstanceFacade.data.dataProvider.Achievements.CheckAchievement(task, user_id, value);
        }

        public void SetValueIfMore(Achievements.TASKTYPES task, string map_id, string user_id, int value)
        {
            CreateRow(task, map_id, user_id);
            EditRow(task, map_id, user_id, value, "SGT");

            if (map_id != "NULL")
            {
                CreateRow(task, "NULL", user_id);
                EditRow(task, "NULL", user_id, value, "SGT");
            }

            Facade.InstanceFacade.data.dataProvider.Achievements.CheckAchievement(task, user_id, value);
        }

        public void SetValueIfLess(Achievements.TASKTYPES task, string map_id, string user_id, int value)
        {
            CreateRow(task, map_id, user_id);
            EditRow(task, map_id, user_id, value, "SLT");

            if (map_id != "NULL")
            {
                CreateRow(task, "NULL", user_id);
                EditRow(task, "NULL", user_id, value, "SLT");
            }

            Facade.InstanceFacade.data.dataProvider.Achievements.CheckAchievement(task, user_id, value);
        }

        public void IncValue(Achievements.TASKTYPES task, string map_id, string user_id, int value)
        {
            CreateRow(task, map_id, user_id);
            EditRow(task, map_id, user_id, value, "INC");

            if (map_id != "NULL")
            {
                CreateRow(task, "NULL", user_id);
                EditRow(task, "NULL", user_id, value, "INC");
            }

            Facade.InstanceFacade.data.dataProvider.Achievements.CheckAchievement(task, user_id, value);

#if !UNITY_EDITOR
            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            {
                string gpId = null;
                switch (task)
                {
                    case Achievements.TASKTYPES.crystals_collected:
                        gpId = "achievement_crystal_clear";
                        break;
                    case Achievements.TASKTYPES.hybrids_disabled_by_crystal:
                        gpId = "achievement_i_can_tap";
                        break;
                    case Achievements.TASKTYPES.hybrids_disabled:
                        SA_Singleton<GooglePlayManager>.instance.IncrementAchievement("achievement_bye_bye_hybrids", value);
                        SA_Singleton<GooglePlayManager>.instance.IncrementAchievement("achievement_bye_bye_hybrids_ii", value);
                        break;
                    case Achievements.TASKTYPES.hybrids_drained:
                        gpId = "achievement_down_the_drain";
                        break;
                    case Achievements.TASKTYPES.objects_destroyed_total:
                        gpId = "achievement_vandalizer";
                        break;
                    case Achievements.TASKTYPES.humans_rescued:
                        gpId = "achievement_lifesaver";
                        break;
                }

                if (gpId != null)
                {
                    SA_Singleton<GooglePlayManager>.instance.IncrementAchievement(gpId, value);
                }
            }
#endif
        }

        public DataTable getSubset(string subset)
        {
            string sql = String.Format(@"SELECT task, value FROM {0} WHERE task IN ({1}) AND map_id == ""NULL""", name, subset);
            return SQLite.Instance.ExecuteQuery(sql);
        }

        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
	}
}
