/*
 * Wraps the sectors table and adds a star total per sector, computed from the rounds table. update
 * merges server rows, then cascades deletions: first the maps of removed sectors, then the rounds
 * of removed maps. Single lookups throw UnityException when nothing matches.
 */
using UnityEngine;
using System.Data;
using static SQLite;
using System.Collections.Generic;
using JsonFx.Json;

using midavik;

namespace midavik
{
	public class Sectors : BaseTable, ISectors
	{
		public Sectors ()
		{
			name = TABLENAMES.sectors.ToString();
            fields = new string[] { "_id", "name", "description", "slug", "background", "image", "introduction", "order", "rank_requirement" };

            this.types = new Dictionary<string, TYPES>
					{
						{"order",  TYPES.INTEGER},
						{"rank_requirement",  TYPES.INTEGER},
						
					};
					
            this.index = new string[] { "_id"
						};
					
		}
		
		public List<Sector> getAll()
		{
			DataTable dataTable = SQLite.Instance.getFullTable(name);
			return typeResult(dataTable);
		}

        /// <summary>
        /// Reads rounds, not sectors, across all users. It takes each map's best stars and adds
        /// them: map A with 1 and 3 stars and map B with 2 gives 3 + 2 = 5.
        /// </summary>
        public int getTotalStarsOnSector(string sector_id)
        {
            string sql = string.Format(@"SELECT SUM(max_stars) as stars FROM 
										(SELECT MAX(stars) as max_stars FROM {0} WHERE sector_id=""{1}"" GROUP BY map_id)", TABLENAMES.rounds, SqlText.Escape(sector_id));


            DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);

            // A null sum becomes 0.
            if (dataTable.Rows[0]["stars"] == null) {

                return 0;
            }

            return (int)dataTable.Rows[0]["stars"];
        }

        public Sector getBySectorId(string sector_id)
        {
            string sql = string.Format("SELECT * FROM \"{0}\" WHERE \"_id\"=\"{1}\"", name, SqlText.Escape(sector_id));
            List<Sector> l = typeResult(SQLite.Instance.ExecuteQuery(sql));

            if (l.Count == 0)
            {
                throw new UnityException("sector_id " + sector_id + " not found");
            }

            return l[0];
        }

        public List<Sector> typeResult(DataTable dataTable)
		{
			List<Sector> list = new List<Sector>();
			
			foreach (DataRow dataRow in dataTable.Rows)
			{
				list.Add(dataRow.ToObject<Sector>());
			}
			
			return list;
		}

        /// <summary>
        /// Unlike Items and Maps, deleting an inactive sector here does not touch Settings.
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

            /* Delete maps that refers to sectors that has been deleted on the server */
            string sql = string.Format("DELETE FROM \"{0}\" WHERE \"sector_id\" NOT IN (SELECT \"_id\" FROM \"{1}\")", TABLENAMES.maps, TABLENAMES.sectors);
            // Must run before the rounds cleanup, so that rounds of the maps removed here are
            // caught by the next statement.
            SQLite.Instance.ExecuteQuery(sql);

            /* Delete rounds that refers to maps that has been deleted on the server */
            sql = string.Format("DELETE FROM \"{0}\" WHERE \"map_id\" NOT IN (SELECT \"_id\" FROM \"{1}\")", TABLENAMES.rounds, TABLENAMES.maps);
            // Covers maps removed just above as well as those removed earlier.
            SQLite.Instance.ExecuteQuery(sql);
        }

        protected override void InsertJSONLine(string json)
        {
            Dictionary<string, object> data = JsonReader.Deserialize<Dictionary<string,object>>(json);
            InsertJSON(data);
        }
    }
}
