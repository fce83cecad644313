/*
 * Stores played rounds locally. insert writes a row with submitted=0, markAllAsSubmitted later
 * sets it to 1, and resultInSum totals scores by that flag. Best-result queries take each map's
 * maximum before summing, and several lookups join maps so they can test a map's "order".
 * GetRoundsHash digests the table-wide totals of stars and score.
 */
using System.Collections.Generic;
using System.Data;
using static SQLite;
using UnityEngine;

using midavik;

namespace midavik
{
	public class Rounds : BaseTable, IRounds
	{
		
		public Rounds()
		{
			name = TABLENAMES.rounds.ToString();
			// There is no _id in this list. The id and updated columns, used by getBestBefore and
			// getLastPlayed, are also not listed here.
			fields = new string[]{ "user_id", "map_id", "sector_id", "revives", "duration", "score", "stars", "submitted",  "combo", "multiplier", "humans", "hybrids", "loot", "crystals" };
			
			this.types = new Dictionary<string, TYPES>
			{
				{"duration",  TYPES.INTEGER},
				{"score",  TYPES.INTEGER},
				{"stars",  TYPES.INTEGER},
				{"revives",  TYPES.INTEGER},
				{"submitted",  TYPES.INTEGER},
				{"combo",  TYPES.INTEGER},
				{"multiplier",  TYPES.INTEGER},
				{"humans",  TYPES.INTEGER},
				{"hybrids",  TYPES.INTEGER},
				{"loot",  TYPES.INTEGER},
				{"crystals",  TYPES.INTEGER}
			};
			
			this.index = new string[] { "user_id", "map_id", "sector_id", "score"
			};
		}

        /// <summary>
        /// Sums stars and score over every row, for all users. The two totals are placed into a
        /// fixed salt string, and the MD5 of that string is returned.
        /// </summary>
        public string GetRoundsHash()
        {
            /* Determine user hash */
            string sql = string.Format("SELECT SUM(stars) AS sumstars, SUM(score) AS sumscore FROM {0}", name);


            DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
            
            // The casts require the query to hand back values boxed as int.
            int sumstars = (int)dataTable.Rows[0]["sumstars"];
            int sumscore = (int)dataTable.Rows[0]["sumscore"];
            
            string hashraw = string.Format("5906u{0}ga681{1}95dmd8v", sumstars, sumscore);
            string hash = MD5Utils.md5Hash(hashraw);

            return hash;
        }

		public int bestResultInSum(string user_id, string attribute, string sector_id = null)
		{
			
			// attribute is inserted as a column name, so only these two names are accepted.
			if (attribute != "score" && attribute != "stars")
			{
				throw new UnityException("Only stars and scores are valid");
			}

            
            string sql;
            if (sector_id != null)
            {
                // The inner query keeps each map's best value; the outer query adds those up.
                // Example: map A has scores 100 and 300 and map B has 50, giving 300 + 50 = 350.
                sql = string.Format(
                    "SELECT SUM(\"{1}\") as sum FROM (SELECT MAX(\"{1}\") as \"{1}\" FROM \"{0}\" WHERE \"user_id\" = \"{2}\" AND \"sector_id\" = \"{3}\" GROUP BY \"sector_id\", \"map_id\")",
                    name, attribute, SqlText.Escape(user_id), SqlText.Escape(sector_id));
            }
            else
            {
                sql = string.Format(
                   "SELECT SUM(\"{1}\") as sum FROM (SELECT MAX(\"{1}\") as \"{1}\" FROM \"{0}\" WHERE \"user_id\" = \"{2}\" GROUP BY \"sector_id\", \"map_id\")",
                   name, attribute, SqlText.Escape(user_id));
            }
            
			DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
			
			// A null sum becomes 0.
			if (dataTable.Rows[0]["sum"] == null) {

				return 0;
			}
			
			return (int)dataTable.Rows[0]["sum"];
			
		}
		
		public int resultInSum(string user_id, int submitted = -1)
		{
			// -1 totals every round of the user, 0 totals unsubmitted rounds with at least one
			// star, and 1 totals submitted rounds.
			if (submitted < -1 || submitted > 1)
			{
				throw new UnityException("submitted must be in rang -1 / 1");
			}
			
			string sql;
			
			if (submitted == -1)
			{
				/* none */
				sql = string.Format("SELECT SUM(score) as sum FROM {0} WHERE user_id=\"{1}\"", name, SqlText.Escape(user_id));
			}
			else if(submitted == 0)
			{
				/* fresh  */
				sql = string.Format("SELECT SUM(score) as sum FROM {0} WHERE user_id=\"{1}\" AND submitted=0 AND stars > 0", name, SqlText.Escape(user_id));
			}
			else
			{
				// Only submitted == 1 reaches this branch.
				sql = string.Format("SELECT SUM(score) as sum FROM {0} WHERE user_id=\"{1}\" AND submitted={2}", name, SqlText.Escape(user_id), submitted);
			}
			
			DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
			
			if (dataTable.Rows[0]["sum"] == null) {
				
				return 0;
			}
			
			return (int)dataTable.Rows[0]["sum"];			
		}
		
		
		
		public void markAllAsSubmitted(string user_id)
		{
			
			// Sets the flag on every round of the user, so a later resultInSum(user_id, 0) returns
			// 0.
			string sql = string.Format("UPDATE {0} SET submitted=1 WHERE user_id=\"{1}\"", name, SqlText.Escape(user_id));
			
			SQLite.Instance.ExecuteNonQuery(sql);
		}
		
		public Round getLastPlayed()
		{
			// The newest row by updated, taken across all users. Returns null when the table is
			// empty.
			string sql = "SELECT * FROM \""+name+"\" ORDER BY \"updated\" DESC LIMIT 1";
			DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
			
			if (dataTable.Rows.Count == 0)
			{
				return null;
			}
			
			return typeResult(dataTable)[0];
		}
		
		public Round getBestBefore(string map_id, int result_id)
		{
			// Excludes the round whose id is result_id, so a round just inserted can be compared
			// with earlier ones. Covers all users. Returns score -1 when no other round exists.
			string sql = string.Format("SELECT * FROM {0} WHERE id!={1} AND map_id=\"{2}\" ORDER BY score DESC LIMIT 1", name, result_id, SqlText.Escape(map_id));
			DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
			
			if (dataTable.Rows.Count == 0)
			{
				return new Round(){
                    score = -1
				};
			}
			
			return typeResult(dataTable)[0];
		}
		
		public Round getBestStarsBefore(string map_id, int result_id)
		{
			// Same as getBestBefore but ranked by stars, with stars = 0 when no other round
			// exists.
			string sql = string.Format("SELECT * FROM {0} WHERE id!={1} AND map_id=\"{2}\" ORDER BY stars DESC LIMIT 1", name, result_id, SqlText.Escape(map_id));
			DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
			
			if (dataTable.Rows.Count == 0)
			{
				return new Round()
				{
					stars = 0
				};
			}
			
			return typeResult(dataTable)[0];
		}
		
		public bool hasStarsForRound(int order)
		{
			// Joins each round to its map and keeps the best-starred round on the map with this
			// order. The method returns true only if that round has one star or more.
			string sql = string.Format(@"SELECT * FROM {0} 
											LEFT JOIN maps
											ON rounds.map_id = maps._id
											WHERE maps.""order"" = {1} 
											ORDER BY stars DESC LIMIT 1", name, order);
			
			DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
			
			if (dataTable.Rows.Count == 0)
			{
				return false;
			}
			
			return (int)dataTable.Rows[0]["stars"] > 0;
		}
		
		
		public bool hasPlayedTutorial()
		{
			// The map with order 0 counts as the tutorial. One joined row is enough.
			string sql = string.Format(@"SELECT * FROM {0} 
											LEFT JOIN maps
											ON rounds.map_id = maps._id
											WHERE maps.""order"" = {1} LIMIT 1", name, 0);
			
			DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
			
			return dataTable.Rows.Count > 0;
		}
		
		
		public int HighestPlayedMap()
		{
			// Returns 0 both when no rounds exist and when only the order-0 map has been played.
			string sql = string.Format(@"SELECT MAX(maps.""order"") as max_map FROM {0} 
											LEFT JOIN maps
											ON rounds.map_id = maps._id", name);
			
			DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
			
			if (dataTable.Rows.Count == 0 || dataTable.Rows[0]["max_map"] == null)
			{
				return 0;
			}
			
			return (int)dataTable.Rows[0]["max_map"];
		}
		
		public List<Round> getAll()
		{
			DataTable dataTable = SQLite.Instance.getFullTable(this.name);
			
			return typeResult(dataTable);
		}

        public void insert(Round row)
        {
            // Forwards the fields one by one. Any submitted value on row is ignored, because the
            // insert below always writes 0.
            this.insert(row.user_id, row.map_id, row.sector_id, row.revives, row.duration, row.score, row.stars, row.combo, row.multiplier, row.humans, row.hybrids, row.loot, row.crystals);
        }
		
		public void insert (string user_id, string map_id, string sector_id, int revives, int duration, int score, int stars, int combo, int multiplier, int humans, int hybrids, int loot, int crystals)
		{
			// submitted is written as the literal 0, so every new round counts as fresh for
			// resultInSum.
			string sql = string.Format(@"INSERT INTO {0}(user_id, map_id, sector_id, revives, duration, score, stars, submitted, combo, multiplier, humans, hybrids, loot, crystals) 
											VALUES (""{1}"", ""{2}"", ""{3}"", {4}, {5}, {6}, {7}, 0, {8}, {9}, {10}, {11}, {12}, {13})", 
			                           name, SqlText.Escape(user_id), SqlText.Escape(map_id), SqlText.Escape(sector_id), revives, duration, score, stars, combo, multiplier, humans, hybrids, loot, crystals);
			
			SQLite.Instance.ExecuteNonQuery(sql);
            GetRoundsHash();
		}
		
		public List<Round> typeResult(DataTable dataTable)
		{
			List<Round> list = new List<Round>();
			
			foreach (DataRow dataRow in dataTable.Rows)
			{
				list.Add(dataRow.ToObject<Round>());
			}
			
			return list;
		}
		
		
	}
}
