/*
 * Wraps the maps table: the constructor sets the columns and indexes, and lookups by sector, slug
 * or _id quote both the identifiers and the escaped values, then map rows to Map objects through
 * typeResult. Lookups that return a single Map throw UnityException when nothing matches. update
 * merges server data into the table and then deletes rounds whose map_id no longer exists. IMaps
 * reaches BaseTable's numRows through an explicit interface method.
 */
using static SQLite;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using JsonFx.Json;

using midavik;

namespace midavik
{
	public class Maps : BaseTable, IMaps
	{
		public Maps ()
		{
			name = TABLENAMES.maps.ToString();
			// "order" is an SQL keyword, so queries that use this column quote it, as the joins in
			// Rounds do.
			fields = new string[]{"_id","name","title","description","achievement_id","data","light_preset","loot_setting","rank_requirement","sector_id","slug","type","threshold_1star","threshold_2star","threshold_3star","order","loot_min","loot_max","crystal_drops","revive_cost","crystal_drops_multiplier"};
			
			this.types = new Dictionary<string, TYPES>
			{
				{"rank_requirement",  TYPES.INTEGER},
				{"threshold_1star",  TYPES.INTEGER},
				{"threshold_2star",  TYPES.INTEGER},
				{"threshold_3star",  TYPES.INTEGER},
				{"order",  TYPES.INTEGER},
				{"loot_min",  TYPES.INTEGER},
				{"loot_max",  TYPES.INTEGER},
				{"crystal_drops",  TYPES.INTEGER},
				{"revive_cost",  TYPES.INTEGER},
				{"crystal_drops_multiplier",  TYPES.INTEGER}
				
			};
			
			// sector_id is indexed because getBySectorId and the cleanup in Sectors.update filter
			// on it.
			this.index = new string[] { "_id", "sector_id"
			};
		}
		
		public List<Map> getAll()
		{
			DataTable dataTable = SQLite.Instance.getFullTable(name);
			return typeResult(dataTable);
		}

        public List<Map> getBySectorId(string sector_id)
        {
            string sql = string.Format("SELECT * FROM \"{0}\" WHERE \"sector_id\"=\"{1}\"", name, SqlText.Escape(sector_id));
            DataTable dataTable = SQLite.Instance.ExecuteQuery(sql);
            return typeResult(dataTable);
            
        }

        public Map getBySlug(string slug)
        {
            string sql = string.Format("SELECT * FROM \"{0}\" WHERE \"slug\"=\"{1}\"", name, SqlText.Escape(slug));
            List<Map> l =  typeResult(SQLite.Instance.ExecuteQuery(sql));

            if(l.Count == 0)
            {
                // Throws instead of returning null, so callers need not check the result. If
                // several maps share a slug, the first row returned is used.
                throw new UnityException("slug " + slug + " not found");
            }

            return l[0];
        }

        public Map getByMapId(string map_id)
        {
            string sql = string.Format("SELECT * FROM \"{0}\" WHERE \"_id\"=\"{1}\"", name, SqlText.Escape(map_id));
            List<Map> l = typeResult(SQLite.Instance.ExecuteQuery(sql));
            
            if (l.Count == 0)
            {
                // Same rule as getBySlug: a missing _id raises UnityException.
                throw new UnityException("map_id " + map_id + " not found");
            }

            return l[0];
        }
		
		public List<Map> typeResult(DataTable dataTable)
		{
			List<Map> list = new List<Map>();
			
			foreach (DataRow dataRow in dataTable.Rows)
			{
				list.Add(dataRow.ToObject<Map>());
			}
			
			return list;
		}


        /// <summary>
        /// Unlike Items, no hash column is added; the parsed JSON is inserted as it is.
        /// </summary>
        protected override void InsertJSONLine(string json)
        {
            Dictionary<string, object> data = JsonReader.Deserialize<Dictionary<string,object>>(json);
            InsertJSON(data);
        }

		public void update(object[] json)
		{
            foreach (Dictionary<string, object> data in json)
            {
                // An inactive map is removed from maps and from the Settings rows whose
                // connects_to equals its _id.
                if (data.ContainsKey("status") && (data["status"] as string) == "inactive")
                {
                    this.Delete("_id", data["_id"]);
                    (SQLite.Instance.Settings as Settings).Delete("connects_to", data["_id"]);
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

            /* Delete rounds that refers to maps that has been deleted on the server */
            string sql = string.Format("DELETE FROM \"{0}\" WHERE \"map_id\" NOT IN (SELECT \"_id\" FROM \"{1}\")", TABLENAMES.rounds, TABLENAMES.maps);
            // Runs after the merge loop so that it sees every map deleted above.
            SQLite.Instance.ExecuteQuery(sql);
		}


        /// <summary>
        /// Explicit interface implementation: callers holding an IMaps reach the inherited numRows
        /// through this method.
        /// </summary>
        int IMaps.numRows(string condition, string conditionvalue)
        {
            return this.numRows(condition, conditionvalue);
        }
    }
}
