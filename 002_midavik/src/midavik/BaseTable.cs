using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;

namespace midavik
{
	/// <summary>
	/// Base of the local tables: the subclass names the table, its columns, their types and
	/// indexes; this class builds the table and reads and writes rows. Every value goes to SQLite
	/// as a parameter. A JSON record writes only the keys that are columns of the table.
	/// </summary>
	public class BaseTable
	{
		protected string name;
		protected string[] fields;
		protected Dictionary<string, SQLite.TYPES> types;
		protected string[] index;

		/// <summary>
		/// Drops the table and builds it again, empty.
		/// </summary>
		public void createTable()
		{
			SQLite.Instance.createTable(name, fields, types, index);
		}

		/// <summary>
		/// Inserts one record given as a line of JSON.
		/// </summary>
		protected virtual void InsertJSONLine(string json)
		{
			InsertJSON(JsonReader.Deserialize<Dictionary<string, object>>(json));
		}

		protected void InsertJSON(Dictionary<string, object> data)
		{
			List<string> columns = new List<string>();
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			foreach (string field in fields)
			{
				if (data.ContainsKey(field))
				{
					columns.Add("\"" + field + "\"");
					parameters.Add("@p" + parameters.Count, toColumnValue(data[field]));
				}
			}
			if (columns.Count == 0)
			{
				return;
			}

			string sql = "INSERT INTO \"" + name + "\" (" + string.Join(", ", columns.ToArray()) + ") VALUES (" +
				string.Join(", ", new List<string>(parameters.Keys).ToArray()) + ")";
			SQLite.Instance.ExecuteNonQuery(sql, parameters);
		}

		/// <summary>
		/// Writes the record's columns into the row whose keyField equals the record's value of it.
		/// </summary>
		protected void UpdateJSON(Dictionary<string, object> data, string keyField)
		{
			StringBuilder sql = new StringBuilder("UPDATE \"" + name + "\" SET \"updated\"=CURRENT_TIMESTAMP");
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			foreach (string field in fields)
			{
				if (field != keyField && data.ContainsKey(field))
				{
					string parameter = "@p" + parameters.Count;
					sql.Append(", \"" + field + "\"=" + parameter);
					parameters.Add(parameter, toColumnValue(data[field]));
				}
			}
			sql.Append(" WHERE \"" + keyField + "\"=@key");
			parameters.Add("@key", toColumnValue(data[keyField]));
			SQLite.Instance.ExecuteNonQuery(sql.ToString(), parameters);
		}

		public void Delete(string column, object value)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("@value", toColumnValue(value));
			SQLite.Instance.ExecuteNonQuery("DELETE FROM \"" + name + "\" WHERE \"" + column + "\"=@value", parameters);
		}

		public bool hasData(string column, object value)
		{
			return numRows(column, value == null ? null : toColumnValue(value).ToString()) > 0;
		}

		/// <summary>
		/// Number of rows whose column holds the value.
		/// </summary>
		public int numRows(string condition, string conditionvalue)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("@value", conditionvalue);
			DataTable result = SQLite.Instance.ExecuteQuery("SELECT COUNT(*) AS \"count\" FROM \"" + name + "\" WHERE \"" + condition + "\"=@value", parameters);
			return Convert.ToInt32(result.Rows[0]["count"]);
		}

		/// <summary>
		/// Number of rows in the table.
		/// </summary>
		public int numRows()
		{
			DataTable result = SQLite.Instance.ExecuteQuery("SELECT COUNT(*) AS \"count\" FROM \"" + name + "\"");
			return Convert.ToInt32(result.Rows[0]["count"]);
		}

		/// <summary>
		/// JSON values as SQLite stores them: true/false as 1/0, lists and objects as their JSON
		/// text, anything else as it is.
		/// </summary>
		protected static object toColumnValue(object value)
		{
			if (value is bool)
			{
				return (bool)value ? 1 : 0;
			}
			if (value is string || value == null || value.GetType().IsPrimitive || value is decimal)
			{
				return value;
			}
			return JsonWriter.Serialize(value);
		}
	}
}
