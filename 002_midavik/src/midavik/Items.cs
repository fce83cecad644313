/*
 * Wraps the items table: the constructor sets the table name, its columns, which columns are
 * INTEGER and which are indexed, and each query builds SQL text, runs it through SQLite.Instance
 * and maps every row to an Item with typeResult. Each stored row carries a "hash" column, an MD5
 * of _id, price and the HASH constant, set both when JSON lines are imported and when server data
 * is merged by update. itemHash rebuilds that digest from an Item, so it can be compared with the
 * stored column. After merging, update removes useritems rows whose _id no longer exists in items.
 */
using UnityEngine;
using System.Data;
using System.Text;
using static SQLite;
using System.Collections.Generic;
using JsonFx.Json;
using midavik;

namespace midavik
{
    public class Items : BaseTable, IItems
    {
        /// <summary>
        /// Appended to _id and price before hashing. Changing it changes every digest, so hashes
        /// already stored would stop matching itemHash.
        /// </summary>
        const string HASH = "jo9j6tUVfRwLDmf";

        public Items()
        {
            name = TABLENAMES.items.ToString();
            // Only the columns named in types below are declared INTEGER; the rest keep
            // BaseTable's handling.
            fields = new string[]{ "_id", "name", "gender", "price", "min_rank", "type", "category", "description", "texture", "model3d", "shopimage", "slug", "hash", "power", "health", "shield", "armor", "regen", "level", "price_sell"};
            this.types = new Dictionary<string, TYPES>
                    {
                        {"price",  TYPES.INTEGER},
                        {"min_rank",  TYPES.INTEGER},
                        {"power",  TYPES.INTEGER},
                        {"health",  TYPES.INTEGER},
                        {"shield",  TYPES.INTEGER},
                        {"armor",  TYPES.INTEGER},
                        {"regen",  TYPES.INTEGER},
                        {"level",  TYPES.INTEGER},
                        {"price_sell",  TYPES.INTEGER}

                    };
                    
            // _id is the key that update looks rows up by, and category is the filter used by
            // getForCategory.
            this.index = new string[] { "_id", "category"
            };
            
        }

        public List<Item> getAll()
        {
            DataTable dataTable = SQLite.Instance.getFullTable(name);

            return typeResult(dataTable);

        }

        /// <summary>
        /// category and gender are escaped and put inside double quotes, but primary_attr_order
        /// goes into ORDER BY exactly as given, so it must be a column name such as an ATTRIBUTES
        /// value. Rows that tie on it are ordered by price, cheapest first.
        /// </summary>
        public List<Item> getForCategory(string category, string gender, string primary_attr_order)
        {
            string sql = string.Format("SELECT * FROM {0} WHERE category=\"{1}\" AND gender=\"{2}\" ORDER BY {3} ASC, price ASC", name, SqlText.Escape(category), SqlText.Escape(gender), primary_attr_order);
            DataTable dataTable = SQLite.Instance.ExecuteQuery(sql.ToString());
            return typeResult(dataTable);
        }

        /// <summary>
        /// Returns the item columns plus active, amount, user_id and looted from useritems, for
        /// items joined to the user's useritems rows on _id.
        /// </summary>
        public List<Item> getForUser(string user_id, bool onlyActive, string category = null, string order = null)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT "+name+".*, useritems.active, useritems.amount, useritems.user_id, useritems.looted FROM "+name);
            sql.Append(" INNER JOIN useritems");
            sql.Append(" ON "+name+"._id = useritems._id");
            
            sql.Append(" WHERE useritems.user_id = \"" + SqlText.Escape(user_id) + "\"");

            // A null category leaves out the category filter, so items from every category are
            // returned.
            if (category != null)
            {
                sql.Append(" AND " + name + ".category = \"" + SqlText.Escape(category) + "\"");
            }

            if (onlyActive == true)
            {
                sql.Append(" AND useritems.active = 1");
            }

            // order is inserted without escaping and must be a valid column expression. A null
            // order leaves the row order to SQLite.
            if (order != null)
            {
                sql.Append(" ORDER BY "+order+" ASC");
            }

            DataTable dataTable = SQLite.Instance.ExecuteQuery(sql.ToString());
            
            return typeResult(dataTable);
        }

        /// <summary>
        /// Get one single item by level. If multiple found a random on is used
        /// </summary>
        /// <param name='level'>
        /// Level.
        /// </param>
        /// <param name='gender'>
        /// Gender.
        /// </param>
        public Item getRandomItemByItemLevel(int level, string gender)
        {
            var sql = string.Format(@"SELECT * FROM {0} 
											WHERE ""level""={1} AND gender=""{2}""
											ORDER BY RANDOM() LIMIT 1", name, level, SqlText.Escape(gender));

            // If no item has this level and gender, the list is empty and indexing [0] throws
            // instead of returning null.
            return typeResult(SQLite.Instance.ExecuteQuery(sql.ToString()))[0];
        }
        /// <summary>
        /// Levels {2, 5} become "level=2 OR level=5". The parentheses make the gender test apply to
        /// both levels and not only to the first.
        /// </summary>
        public List<Item> getAllItemsByItemLevels(int[] levels, string gender)
        {
            string[] conditions = new string[levels.Length];

            for (int i=0; i<levels.Length; i++)
            {
                conditions[i] = string.Format("level={0}", levels[i]);
            }

            string joinedConditions = string.Join(" OR ", conditions);

            var sql = string.Format(@"SELECT * FROM {0} 
											WHERE gender=""{1}"" AND ({2})", name, SqlText.Escape(gender), joinedConditions);

            return typeResult(SQLite.Instance.ExecuteQuery(sql.ToString()));
        }
        protected override void InsertJSONLine(string json)
        {
            Dictionary<string, object> data = JsonReader.Deserialize<Dictionary<string, object>>(json);
            // Dictionary.Add throws if the JSON already contains a "hash" key. The digest is built
            // from the string forms of _id and price followed by HASH.
            data.Add("hash", MD5Utils.md5Hash(data["_id"].ToString() + data["price"].ToString() + Items.HASH));
            
            InsertJSON(data);
        }

        public List<Item> typeResult(DataTable dataTable)
        {
            List<Item> list = new List<Item>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                list.Add(dataRow.ToObject<Item>());
            }

            return list;
        }

        /// <summary>
        /// Merges server rows one by one: rows marked inactive are deleted, known _ids are updated
        /// and unknown _ids are inserted.
        /// </summary>
        public void update(object[] json)
        {

            foreach(Dictionary<string, object> data in json)
            {
                if (data.ContainsKey("status") && (data["status"] as string) == "inactive")
                {
                    // Also deletes the Settings rows whose connects_to equals this item's _id.
                    this.Delete("_id", data["_id"]);
                    (SQLite.Instance.Settings as Settings).Delete("connects_to", data["_id"]);
                }
                else if(hasData("_id", data["_id"]))
                {
                    // The hash is recomputed on update because the incoming price may differ from
                    // the stored one.
                    data["hash"] = MD5Utils.md5Hash(data["_id"].ToString() + data["price"].ToString() + Items.HASH);
                    UpdateJSON(data, "_id");
                }
                else
                {
                    data["hash"] = MD5Utils.md5Hash(data["_id"].ToString() + data["price"].ToString() + Items.HASH);
                    InsertJSON(data);
                }
            }

            /* make sure there are not items in the useritems table that doesnt exist in the items table */
            string sql = string.Format("DELETE FROM \"{0}\" WHERE \"_id\" NOT IN (SELECT \"_id\" FROM \"{1}\")", TABLENAMES.useritems, TABLENAMES.items);
            // Runs after the loop, so useritems rows that point at items deleted above are removed
            // as well.
            SQLite.Instance.ExecuteQuery(sql);

        }

        /// <summary>
        /// Joins _id, price and HASH in the same order used for the stored hash column.
        /// </summary>
        public string itemHash(Item item)
        {
            return MD5Utils.md5Hash(item._id + item.price + Items.HASH);
        }

        /// <summary>
        /// Each name is an INTEGER column of the table, so a value's ToString() can serve as
        /// getForCategory's sort column.
        /// </summary>
        public enum ATTRIBUTES
        {
            health,
            power,
            shield,
            regen,
            armor
        }

        public enum CATEGORY
        {
            head,
            torso,
            sidebag,
            shoes,
            legs,
            backpack,
            power_glove,
            shoulder
        }
    }

}
