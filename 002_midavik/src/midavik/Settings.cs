/*
 * Stores game settings as rows of slug, numeric value, type and an optional connects_to owner, and
 * reads them back either raw or summed per slug. Before each aggregated read,
 * getAggregatedDataTable rewrites a fixed set of player and weapon slugs from the user's
 * attributes and configured power factors, so the sums include the current user's figures. The
 * list and dictionary readers both go through that method, and typeResult turns its rows into
 * Setting objects. Rows tied to GLOBAL_SETTING_ID form the global set, which update replaces
 * wholesale or edits one slug at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using UnityEngine;

namespace midavik
{
	public class Settings : BaseTable, ISettings
	{
		/// <summary>
		/// connects_to value that marks a row as global; both update overloads only touch rows
		/// carrying it, and rows written by update(string[]) are tagged with it.
		/// </summary>
		public const string GLOBAL_SETTING_ID = "05e56d93-be04-ff03-43f3-2a25e9b27cb8"; 
		
		public Settings()
		{
			name 	= 	TABLENAMES.settings.ToString();
			fields 	= 	new string[] { "name", "slug", "type", "value", "connects_to" };
			types   =   new Dictionary<string, SQLite.TYPES>() {
                            {"value", SQLite.TYPES.NUMERIC}
                        };
			index	= 	new string[] {};
		}

        /// <summary>
        /// Get a list of all settings.
        /// </summary>
        /// <returns>List of settings.</returns>
        public List<Setting> getAll()
        {
            // Reads every row with no connector filter and without the attribute refresh that the
            // aggregated readers perform.
            return typeResult(SQLite.Instance.getFullTable(name));
        }

		/// <summary>
		/// Get all settings connected to the given connectors, with values summed per slug.
		/// </summary>
		/// <returns>List of aggregated settings.</returns>
		public List<Setting> getAggregatedList(List<string> connectors, string user_id, string slug = null)
		{
			return typeResult(getAggregatedDataTable(connectors, user_id, slug));
		}

        /// <summary>
        /// Same as getAggregatedList(), but returns Dictionary object.
        /// </summary>
        /// <returns>Dictionary of aggregated setting values keyed by slug.</returns>
        public Dictionary<string, string> getAggregatedDictionary(List<string> connectors, string user_id, string slug=null)
        {
            DataTable dataTable = getAggregatedDataTable(connectors, user_id, slug);
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (DataRow row in dataTable.Rows)
            {
                // GROUP BY slug leaves one row per slug, so Add does not meet a duplicate key; the
                // summed value is stored in its string form.
                dictionary.Add(row["slug"] as string, row["value"].ToString());
            }

            return dictionary;
        }

        /// <summary>
        /// Refreshes the attribute-driven slugs for user_id, then returns one row per slug holding
        /// the sum of value over rows whose connects_to is one of connectors or NULL, optionally
        /// narrowed to a single slug.
        /// </summary>
        public DataTable getAggregatedDataTable(List<string> connectors, string user_id, string slug=null)
        {
            // connectors[0] is written into the IN list before the loop, so an empty list is
            // rejected here rather than failing with an index error further down.
            if (connectors.Count == 0)
            {
                throw new UnityException("Connector needs to be given.");
            }

            // The power.factors config holds a JSON object of factor name to multiplier; every key
            // read in the UPDATE below must be present, or the dictionary indexer throws
            // KeyNotFoundException.
            Dictionary<string, float> factors = JsonReader.Deserialize<Dictionary<string, float>>(SQLite.Instance.Configs.getByKey("power.factors", string.Empty).value);
            DataRow attributes = SQLite.Instance.Users.getUserAttributes(user_id);

            // The power attribute is read as an int and widened to float so it can be scaled by
            // the factors.
            float power = Convert.ToSingle((int)attributes[Items.ATTRIBUTES.power.ToString()]);

            // Player stats are copied straight from attributes, with both protection slugs taking
            // armor, while weapon and object values are power times factor, rounded up with
            // CeilToInt for slugs naming shield or area and down with FloorToInt for the rest;
            // e.g. power 7 and factor 1.5 give 10.5, stored as 11 or 10. There is no connects_to
            // filter, so these slugs are rewritten on every row that carries them.
            string updateSql = @"UPDATE settings 
						SET value = CASE slug
							WHEN ""player.stats.energy"" THEN " + attributes[Items.ATTRIBUTES.health.ToString()] + @"
							WHEN ""player.stats.shield"" THEN " + attributes[Items.ATTRIBUTES.shield.ToString()] + @"
							WHEN ""player.regen.shield.power"" THEN " + attributes[Items.ATTRIBUTES.regen.ToString()] + @"
							WHEN ""player.stats.melee_protection"" THEN " + attributes[Items.ATTRIBUTES.armor.ToString()] + @"
							WHEN ""player.stats.projectile_protection"" THEN " + attributes[Items.ATTRIBUTES.armor.ToString()] + @"
							WHEN ""weapon.crystal.shield_power"" THEN " + Mathf.CeilToInt(power * factors["crystal.shield_power"]) + @"
							WHEN ""weapon.crystal.power"" THEN " + Mathf.FloorToInt(power * factors["crystal.power"]) + @"
							WHEN ""weapon.earth.area_power"" THEN " + Mathf.CeilToInt(power * factors["earth.area_power"]) + @"
							WHEN ""weapon.earth.power"" THEN " + Mathf.FloorToInt(power * factors["earth.power"]) + @"
							WHEN ""weapon.earth.shield_area_power"" THEN " + Mathf.CeilToInt(power * factors["earth.shield_area_power"]) + @"
							WHEN ""weapon.earth.shield_power"" THEN " + Mathf.CeilToInt(power * factors["earth.shield_power"]) + @"
							WHEN ""weapon.fire.power"" THEN " + Mathf.FloorToInt(power * factors["fire.power"]) + @"
							WHEN ""weapon.fire.shield_power"" THEN " + Mathf.CeilToInt(power * factors["fire.shield_power"]) + @"
							WHEN ""weapon.water.shield_power"" THEN " + Mathf.CeilToInt(power * factors["water.shield_power"]) + @"
							WHEN ""weapon.water_destroy.power"" THEN " + Mathf.FloorToInt(power * factors["water_destroy.power"]) + @"
							WHEN ""weapon.wind_stomp.power"" THEN " + Mathf.FloorToInt(power * factors["wind_stomp.power"]) + @"
							WHEN ""weapon.wind_stomp_shield.power"" THEN " + Mathf.CeilToInt(power * factors["wind_stomp_shield.power"]) + @"
							WHEN ""weapon.wind_throw.damage"" THEN " + Mathf.FloorToInt(power * factors["wind_throw.damage"]) + @"
							WHEN ""weapon.wind_throw.shield_damage"" THEN " + Mathf.CeilToInt(power * factors["wind_throw.shield_damage"]) + @"
							WHEN ""objects.emp_explosive_1.power"" THEN " + Mathf.FloorToInt(power * factors["objects.emp_explosive_1.power"]) + @"
							WHEN ""objects.emp_explosive_1.shield_power"" THEN " + Mathf.CeilToInt(power * factors["objects.emp_explosive_1.shield_power"]) + @"
							WHEN ""objects.stun_explosive_1.shield_power"" THEN " + Mathf.CeilToInt(power * factors["objects.stun_explosive_1.shield_power"]) + @"
							WHEN ""objects.acid_explosive_1.shield_power"" THEN " + Mathf.CeilToInt(power * factors["objects.acid_explosive_1.shield_power"]) + @"
							WHEN ""objects.acid_explosive_1.power"" THEN " + Mathf.FloorToInt(power * factors["objects.acid_explosive_1.power"]) + @"
							WHEN ""objects.barrel_explosive_1.shield_power"" THEN " + Mathf.CeilToInt(power * factors["objects.barrel_explosive_1.shield_power"]) + @"
							WHEN ""objects.barrel_explosive_1.power"" THEN " + Mathf.FloorToInt(power * factors["objects.barrel_explosive_1.power"]) + @"
							WHEN ""objects.propane_tank_2.shield_power"" THEN " + Mathf.CeilToInt(power * factors["objects.propane_tank_2.shield_power"]) + @"
							WHEN ""objects.propane_tank_1.shield_power"" THEN " + Mathf.CeilToInt(power * factors["objects.propane_tank_1.shield_power"]) + @"
							WHEN ""objects.propane_tank_1.power"" THEN " + Mathf.FloorToInt(power * factors["objects.propane_tank_1.power"]) + @"
							WHEN ""objects.propane_tank_2.power"" THEN " + Mathf.FloorToInt(power * factors["objects.propane_tank_2.power"]) + @"
						END
						WHERE slug IN (
							""player.stats.energy"",
							""player.stats.shield"",
							""player.regen.shield.power"",
							""player.stats.melee_protection"",
							""player.stats.projectile_protection"",
							""weapon.crystal.shield_power"",
							""weapon.crystal.power"",
							""weapon.earth.area_power"",
							""weapon.earth.power"",
							""weapon.earth.shield_area_power"",
							""weapon.earth.shield_power"",
							""weapon.fire.power"",
							""weapon.fire.shield_power"",
							""weapon.water.shield_power"",
							""weapon.water_destroy.power"",
							""weapon.wind_stomp.power"",
							""weapon.wind_stomp_shield.power"",
							""weapon.wind_throw.damage"",
							""weapon.wind_throw.shield_damage"",
							""objects.emp_explosive_1.power"",
							""objects.emp_explosive_1.shield_power"",
							""objects.stun_explosive_1.shield_power"",
							""objects.acid_explosive_1.shield_power"",
							""objects.acid_explosive_1.power"",
							""objects.barrel_explosive_1.shield_power"",
							""objects.barrel_explosive_1.power"",
							""objects.propane_tank_2.shield_power"",
							""objects.propane_tank_1.shield_power"",
							""objects.propane_tank_1.power"",
							""objects.propane_tank_2.power""
							)";
            
            // Runs before the SELECT so the sums below include the values just written.
            SQLite.Instance.ExecuteNonQuery(updateSql);

            StringBuilder sql = new StringBuilder();
            // For connectors a and b this yields WHERE ("connects_to" IN ("a", "b") OR
            // "connects_to" IS NULL); each connector is escaped because values sit inside double
            // quotes.
            sql.Append(@"SELECT ""slug"", SUM(""value"") as ""value"" FROM """ + name + @""" WHERE (""connects_to"" IN (""" + escape(connectors[0]) + @"""");
            for (int i = 1; i < connectors.Count; i++)
            {
                sql.Append(@", """ + escape(connectors[i]) + @"""");
            }
            // Rows with a NULL connects_to belong to no connector and join every sum.
            sql.Append(@") OR ""connects_to"" IS NULL)");
            if (slug != null)
            {
                // Narrows the result to one slug when given; the GROUP BY then returns at most one
                // row.
                sql.Append(@" AND ""slug""=""" + escape(slug) + @"""");
            }
            sql.Append(@" GROUP BY ""slug""");
			return SQLite.Instance.ExecuteQuery(sql.ToString());
		}

        public void insert(Setting row)
        {
            // type is parsed case-insensitively into SETTINGTYPES; a name that matches no member
            // makes Enum.Parse throw ArgumentException.
            insert(row.slug, row.value, row.connects_to, (SETTINGTYPES)Enum.Parse(typeof(SETTINGTYPES), row.type, true));
        }

        public void insert(string key, float value, string connects_to, SETTINGTYPES type)
        {
            // INSERT OR REPLACE overwrites a row only where a uniqueness constraint on the table
            // conflicts; a null connects_to is formatted as an empty quoted string rather than SQL
            // NULL, so such a row is not picked up by the IS NULL branch of the aggregated query.
            string sql = String.Format(@"INSERT OR REPLACE INTO ""{0}""(""slug"", ""value"", ""connects_to"", ""type"") VALUES (""{1}"", ""{2}"", ""{3}"", ""{4}"")",
                                        name, escape(key), value, escape(connects_to), type.ToString());
            SQLite.Instance.ExecuteNonQuery(sql);
        }

        protected override void InsertJSONLine(string json)
        {
            // Parses one JSON object into a column-to-value map and hands it to InsertJSON for
            // storage.
            Dictionary<string, object> row = JsonReader.Deserialize<Dictionary<string, object>>(json);
            InsertJSON(row);
        }

        public void update(string key, float value)
        {
            // Edits only the global row for key; if no such row exists, nothing is written.
            string sql = String.Format(@"UPDATE {0} SET value = {1} WHERE slug = ""{2}"" AND connects_to = ""{3}""",
                                        name, value, escape(key), GLOBAL_SETTING_ID);
            SQLite.Instance.ExecuteNonQuery(sql);
        }

        public void update(string[] json)
        {
            // Clears every global row first, so the array replaces the whole global set.
            string sql = string.Format(@"DELETE FROM ""{0}"" WHERE ""connects_to""=""{1}""", TABLENAMES.settings, GLOBAL_SETTING_ID);
            SQLite.Instance.ExecuteQuery(sql);
            string[] row;
            StringBuilder queryBuilder = new StringBuilder();
            for (int i = 0; i < json.Length;)
            {
                queryBuilder.Append(@"INSERT INTO settings (slug, value, connects_to, type) VALUES");
                int j = 0;
                for (; i < json.Length; i++)
                {
                    // Each entry has the form slug=value: row[0] is the slug and row[1] the value,
                    // and an entry without '=' has no row[1] and throws IndexOutOfRangeException.
                    row = json[i].Split(new char[]{'='});
                    queryBuilder.Append(@"(""").Append(escape(row[0])).Append(@""", """).Append(escape(row[1])).Append(@""", """).Append(GLOBAL_SETTING_ID).Append(@""", """).Append(SETTINGTYPES.GLOBAL).Append(@"""),");
                    
                    // With a batch size of one, each entry goes out as its own INSERT; i is
                    // advanced here because break skips the inner loop's own i++, and the trailing
                    // comma is trimmed before the statement runs.
                    if (++j == 1)
                    {
                        i++;
                        queryBuilder.Length--;
                        Debug.Log(queryBuilder);
                        SQLite.Instance.ExecuteQuery(queryBuilder.ToString());
                        break;
                    }
                }
                // Emptying the builder lets the next pass start a fresh INSERT statement.
                queryBuilder.Length = 0;
            }
        }

        /// <summary>
        /// Converts each DataRow into a Setting with ToObject, keeping row order; an empty table
        /// gives an empty list.
        /// </summary>
        public List<Setting> typeResult(DataTable dataTable)
        {
            List<Setting> settings = new List<Setting>();
            foreach (DataRow row in dataTable.Rows)
            {
                settings.Add(ObjectExtensions.ToObject<Setting>(row));
            }
            return settings;
        }

        private static string escape(string value)
        {
            // Doubles embedded double quotes because every value is placed inside double quotes in
            // the SQL; null passes through unchanged.
            return value == null ? null : value.Replace("\"", "\"\"");
        }

    }
}
