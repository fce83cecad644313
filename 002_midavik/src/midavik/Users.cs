/*
 * Reads and writes the users table through SQL strings built with string.Format and run by the
 * shared SQLite instance. Two check values are kept with each row. hash1 is the MD5 of user id,
 * crystal count and HASH1, rewritten by alterCrystals. hash2 is the MD5 of user id, the user's
 * item ids and HASH2, rewritten after every addItem or removeItem. createUser inserts the row with
 * an empty hash2 and then adds the starter items, which fills it; item ownership lives in
 * useritems, joined with items for attributes and loot state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using System.Data;
using static SQLite;
using System.Security.Cryptography;
using System.Text;

namespace midavik
{
	public class Users : BaseTable,IUsers
	{
		private const string HASH1 = "HASH1_SALT_PLACEHOLDER";
		private const string HASH2 = "HASH2_SALT_PLACEHOLDER";

		public enum GENDER
		{
			male,
			female
		}

		public Users ()
		{
			name = TABLENAMES.users.ToString ();
			// Column list of the table; crystals is the only column given an explicit type,
			// INTEGER.
			fields = new string[]{"_id","name","facebook_id","gender", "crystals", "hash1", "hash2"};
			types = new Dictionary<string, SQLite.TYPES> {{"crystals", SQLite.TYPES.INTEGER}};
			index = new string[]{"_id"};
		}

		private static string escape(string value)
		{
			// Values are embedded inside double-quoted literals, so each " is doubled: a"b becomes
			// a""b.
			return value == null ? null : value.Replace ("\"", "\"\"");
		}

		public bool hasUser()
		{
			string query = string.Format ("SELECT COUNT(*) AS \"count\" FROM \"{0}\"",name);
			DataTable user = SQLite.Instance.ExecuteQuery (query);
			// True when the table holds at least one row.
			return (int)user.Rows [0] ["count"] > 0;
		}

		//NOTE: getUser() throws an UnityException if any is not found!
		public User getUser(string user_id = null)
		{
			if(user_id != null) 
			{
				string query = string.Format ("SELECT * FROM \"{0}\" WHERE \"_id\"=\"{1}\"",name,escape(user_id));
				DataTable user = SQLite.Instance.ExecuteQuery (query);
				if(user.Rows.Count == 0)
				{
					throw new UnityException("User with id "+user_id+" not found.");
				}
				return typeResult(user)[0];
			} else {
				// Without an id, the first row returned is used.
				string query = string.Format ("SELECT * FROM \"{0}\"",name,user_id);
				DataTable user = SQLite.Instance.ExecuteQuery (query);
				if(user.Rows.Count == 0)
				{
					throw new UnityException("No user stored.");
				}
				return typeResult(user)[0];
			}
		}

		public string createUser(GENDER gender, string username = "", string facebook_id = "")
		{
			// The starting count and its hash1 are written together, so the pair matches from the
			// start.
			int startCrystals = 7777777;
			string userId = Guid.NewGuid().ToString();
			string hash1 = getCrystalHash (userId, startCrystals);
			string query = string.Format ("INSERT INTO \"{0}\"(\"_id\", \"name\", \"gender\", \"facebook_id\", \"crystals\", \"hash1\", \"hash2\") VALUES (\"{1}\", \"{2}\", \"{3}\", \"{4}\", \"{5}\", \"{6}\", \"{7}\")",name,userId, escape(username), gender, escape(facebook_id), startCrystals, hash1, string.Empty);
			SQLite.Instance.ExecuteNonQuery (query);

			if (gender == GENDER.female) 
			{
				// Starter items differ by gender and are added active and not looted; addItem then
				// computes hash2.
				addItem (userId, new string[]{"53452b7e3b4eb490138b5799", "53452bdc3b4eb45d138b572b", "53452c083b4eb47d138b5733", "53452c353b4eb457138b5727", "5327257d3b4eb48e138b5519"}, 1, 0);
			}
			else
			{
				addItem (userId, new string[]{"53452b9f3b4eb48d138b5785", "53452bf53b4eb462138b57aa", "53452c1a3b4eb490138b579b", "53452c453b4eb478138b5774", "5327252f3b4eb452138b54c0"}, 1, 0);
			}
			return userId;
		}

		public void setFacebookId(string user_id, string facebookId)
		{
			string query = string.Format ("UPDATE {0} SET facebook_id=\"{1}\" WHERE _id=\"{2}\"",name,escape(facebookId),escape(user_id));
			SQLite.Instance.ExecuteNonQuery (query);
		}

		//NOTE: Get the player attributes INCLUDING base attributes from configs
		public DataRow getUserAttributes(string user_id)
		{
			string query = string.Format (@"SELECT SUM({0}.{1}) as {1}, 
											SUM({0}.{2}) as {2},
											SUM({0}.{3}) as {3},
											SUM({0}.{4}) as {4},
											SUM({0}.{5}) as {5}
											FROM {0}
											LEFT JOIN useritems
											ON {0}._id = useritems._id
											WHERE useritems.user_id = ""{6}""
											AND useritems.active = 1", "items", Items.ATTRIBUTES.armor , Items.ATTRIBUTES.health , Items.ATTRIBUTES.power , Items.ATTRIBUTES.regen , Items.ATTRIBUTES.shield, escape(user_id));
			var attr = SQLite.Instance.ExecuteQuery (query).Rows [0];
			//basic attributes
			var basicAttribs = JsonReader.Deserialize<Dictionary<string, int>> (SQLite.Instance.Configs.getByKey ("player.baseattributes", string.Empty).value);
			// Base values from the "player.baseattributes" config are added to the summed item
			// attributes, e.g. armor 12 from items plus base 5 gives 17. The config must hold a
			// key for every attribute name.
			foreach (string name in Enum.GetNames(typeof(Items.ATTRIBUTES))) 
			{
				attr [name] = attr [name] == null ? 0 : attr [name];
				attr [name] = (int)attr [name] + basicAttribs[name];
			}
			return attr;
		}

		/// <summary>
		/// Adds items to a user
		/// </summary>
		/// <param name="user_id">User's id</param>
		/// <param name="item_id">Item id's or id</param>
		/// <param name="active">If the Item is active</param>
		/// <param name="looted">Loot status</param>
		public void addItem(string user_id, object item_id, int active = 1, int looted = 0)
		{
			// item_id may be a string[] or a single string. For any other type nothing is
			// inserted, but hash2 is still recomputed.
			UserItems tbl = (UserItems)SQLite.Instance.UserItems;
			//add multiple
			if (typeof(string[]) == item_id.GetType ()) 
			{
				foreach(string id in item_id as string[])
				{
					tbl.insert(id, user_id, active, looted);
				}
			}
			//add single
			else if (typeof(string) == item_id.GetType ()) 
			{
				tbl.insert(item_id as string, user_id, active, looted);
			}
			// hash2 is recomputed from the user's full item list after the change, not adjusted
			// incrementally.
			string useritemhash = getItemHash (user_id);
			string query = string.Format ("UPDATE \"{0}\" SET \"hash2\"=\"{1}\" WHERE \"_id\"=\"{2}\"",name,useritemhash,escape(user_id));
			SQLite.Instance.ExecuteNonQuery (query);
		}

		/// <summary>
		/// Removes items from a user
		/// </summary>
		/// <param name="user_id">User's id</param>
		/// <param name="item_id">Item id's or id</param>
		public void removeItem(string user_id, object item_id)
		{
			UserItems tbl = (UserItems)SQLite.Instance.UserItems;
			//remove multiple
			if (typeof(string[]) == item_id.GetType ()) 
			{
				foreach(string id in item_id as string[])
				{
					tbl.remove(id, user_id);
				}
			}
			//remove single
			else if (typeof(string) == item_id.GetType ()) 
			{
				tbl.remove(item_id as string, user_id);
			}
			string useritemhash = getItemHash (user_id);
			string query = string.Format ("UPDATE \"{0}\" SET \"hash2\"=\"{1}\" WHERE \"_id\"=\"{2}\"",name,useritemhash,escape(user_id));
			SQLite.Instance.ExecuteNonQuery (query);
		}

		public DataTable getNewCategorys(string user_id)
		{
			// One row per category among the user's items that are still flagged looted=1.
			string query = string.Format (@"SELECT category FROM items 
										LEFT JOIN useritems
										ON items._id = useritems._id
										WHERE useritems.looted = 1 AND useritems.user_id = ""{0}""
										GROUP BY items.category", escape(user_id));
			return SQLite.Instance.ExecuteQuery (query);
		}

		public List<string> getNewItemsInCategory(Items.CATEGORY category, string user_id)
		{
			string query = string.Format (@"SELECT items._id AS _id FROM items 
										LEFT JOIN useritems
										ON items._id = useritems._id
										WHERE useritems.looted = 1 AND useritems.user_id = ""{0}"" AND category=""{1}""", escape(user_id), category);
			DataTable dt = SQLite.Instance.ExecuteQuery (query);
			List<string> items = new List<string> ();
			foreach (DataRow d in dt.Rows) 
			{
				items.Add(d["_id"] as string);
			}
			return items;
		}

		public void unsetNewCategory(Items.CATEGORY category, string user_id)
		{
			// Sets looted to 0 on useritems rows whose _id is among the category's items held by
			// the user.
			string query = string.Format (@"UPDATE useritems 
											SET looted=0 
											WHERE _id IN(
											SELECT items._id FROM items
											LEFT JOIN useritems
											ON items._id = useritems._id
											WHERE items.category=""{0}"" AND useritems.user_id=""{1}"")
											", category, escape(user_id));
			SQLite.Instance.ExecuteNonQuery (query);
		}

		//maps tables to a user
		public List<User> typeResult(DataTable dataTable)
		{
			// Converts each row to a User, keeping row order.
			List<User> res = new List<User> ();
			foreach(DataRow row in dataTable.Rows)
			{
				res.Add(row.ToObject<User>());
			}
			return res;
		}

		//return false if user cant alter crystals
		public bool alterCrystals(string user_id, int nrOfCrystals)
		{
			User userobj = getUser(user_id);

			// Rejects a change that would go below zero: with 5 crystals, -7 returns false, while
			// -3 stores 2 and a new hash1.
			if (userobj.crystals + nrOfCrystals < 0) 
			{
				return false;
			}
			userobj.crystals += nrOfCrystals;
			string hash1 = getCrystalHash (user_id, userobj.crystals);
			string query = string.Format ("UPDATE {0} SET hash1=\"{1}\", crystals={2} WHERE _id=\"{3}\"",name, hash1, userobj.crystals, escape(user_id));
			SQLite.Instance.ExecuteNonQuery (query);
			return true;
		}

		public string getCrystalHash(string user_id, int crystals)
		{
			return MD5Utils.md5Hash (user_id + crystals.ToString () + HASH1);
		}

		public string getItemHash(string user_id)
		{
			Items itemstbl = SQLite.Instance.Items as Items;
			// The hash depends on the order in which ids are appended, so the same items must come
			// back in the same order each time.
			List<Item> items = itemstbl.getForUser (user_id, false, null, "\"useritems._id\"");
			StringBuilder builder = new StringBuilder ();
			builder.Append (user_id);
			foreach (Item i in items) 
			{
				builder.Append(i._id);
			}
			builder.Append (HASH2);
			return MD5Utils.md5Hash (builder.ToString ());
		}
	}
}
