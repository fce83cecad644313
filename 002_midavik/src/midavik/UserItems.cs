/*
 * Tracks which items each user holds, as rows of item id, user id, a stack amount and flags for
 * active and looted. insert and remove move the amount up or down by one, creating the row on the
 * first copy and deleting it when the last copy goes, while update only switches active between
 * ACTIVE and INACTIVE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace midavik
{
	public class UserItems : BaseTable
	{	
		/// <summary>
		/// ACTIVE and INACTIVE are the only values of active that insert and update accept; any
		/// other number throws.
		/// </summary>
		public static readonly int INACTIVE = 0;

		public UserItems()
		{
			name 	= 	TABLENAMES.useritems.ToString();
			fields 	= 	new string[] { "_id", "user_id", "amount", "active", "looted" };
			types   =   new Dictionary<string, SQLite.TYPES>() {
                            {"active", SQLite.TYPES.INTEGER},
                            {"amount", SQLite.TYPES.INTEGER},
                            {"looted", SQLite.TYPES.INTEGER}
                        };
			index	= 	new string[] { "_id", "user_id", "active" };
		}

        public static readonly int ACTIVE = 1;

        /// <summary>
        /// A repeat insert for the same item and user adds one to amount and overwrites looted but
        /// leaves active unchanged; only the first insert stores active, starting amount at 1.
        /// </summary>
        public void insert(string item_id, string user_id, int active, int looted = 0)
        {
            if (active != ACTIVE && active != INACTIVE)
            {
                throw new UnityException("UserItem state must be 1 or 0");
            }

            string sql = string.Format("SELECT * FROM {0} WHERE _id=\"{1}\" and user_id=\"{2}\"", name, escape(item_id), escape(user_id));
            DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
            if (dataTable.Rows.Count > 0)
            {
                sql = string.Format("UPDATE {0} SET amount = amount + 1, looted = {3} WHERE _id=\"{1}\" and user_id=\"{2}\"", name, escape(item_id), escape(user_id), looted);
            }
            else
            {
                sql = @"INSERT INTO " + name + "(_id, user_id, amount, active, looted) VALUES (\"" + escape(item_id) + "\", \"" + escape(user_id) + "\", 1, " + active + ", " + looted + ")";
            }

            SQLite.Instance.ExecuteNonQuery(sql);
        }

        public void remove(string item_id, string user_id)
        {
            string sql = string.Format("SELECT * FROM {0} WHERE _id=\"{1}\" and user_id=\"{2}\"", name, escape(item_id), escape(user_id));
            DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
            if (dataTable.Rows.Count == 0)
            {
                // No need to delete since there is not any of this type in user items.
                return;
            }
            // e.g. amount 3 becomes 2, while amount 1 deletes the row, so no row is left with
            // amount 0.
            if ((int)(dataTable.Rows[0]["amount"]) > 1)
            {
                sql = string.Format("UPDATE {0} SET amount = amount - 1 WHERE _id=\"{1}\" and user_id=\"{2}\"", name, escape(item_id), escape(user_id));
            }
            else
            {
                sql = string.Format("DELETE FROM {0} WHERE _id=\"{1}\" and user_id=\"{2}\"", name, escape(item_id), escape(user_id));
            }
            SQLite.Instance.ExecuteNonQuery(sql);
        }

        public void update(string item_id, string user_id, int active)
        {
            if (active != ACTIVE && active != INACTIVE)
            {
                throw new UnityException("UserItem state must be 1 or 0");
            }

            // Changes only the active flag; amount and looted stay as they are, and no row is
            // created when none matches.
            var sql = String.Format("UPDATE {0} SET active={1} WHERE _id=\"{2}\" AND user_id=\"{3}\"", name, active, escape(item_id), escape(user_id));
            SQLite.Instance.ExecuteNonQuery(sql);
        }

        private static string escape(string value)
        {
            // Doubles embedded double quotes because ids are placed inside double quotes in the
            // SQL; null passes through.
            return value == null ? null : value.Replace("\"", "\"\"");
        }
	}
}
