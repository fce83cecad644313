using System.Collections.Generic;

namespace midavik
{
	/// <summary>
	/// Key/value table of configuration (server configurations as JSON, the database version, the
	/// import timestamp, state flags).
	/// </summary>
	public class Configs : BaseTable, IConfigs
	{
		public Configs()
		{
			name = TABLENAMES.configs.ToString();
			fields = new string[] { "key", "value" };
			types = new Dictionary<string, SQLite.TYPES>();
			index = new string[] { "key" };
		}

		/// <summary>
		/// The stored entry, or one holding defaultValue when the key is not stored.
		/// </summary>
		public Config getByKey(string key, string defaultValue = null)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("@key", key);
			DataTable result = SQLite.Instance.ExecuteQuery("SELECT * FROM \"" + name + "\" WHERE \"key\"=@key", parameters);

			Config config = new Config();
			config.key = key;
			config.value = defaultValue;
			if (result.Rows.Count > 0)
			{
				object value = result.Rows[0]["value"];
				config.value = value == null ? null : value.ToString();
			}
			return config;
		}

		public void update(string key, string value)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("@key", key);
			parameters.Add("@value", value);
			if (hasData("key", key))
			{
				SQLite.Instance.ExecuteNonQuery("UPDATE \"" + name + "\" SET \"value\"=@value, \"updated\"=CURRENT_TIMESTAMP WHERE \"key\"=@key", parameters);
			}
			else
			{
				SQLite.Instance.ExecuteNonQuery("INSERT INTO \"" + name + "\" (\"key\", \"value\") VALUES (@key, @value)", parameters);
			}
		}
	}
}
