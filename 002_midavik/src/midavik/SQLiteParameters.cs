using System.Collections.Generic;

/// <summary>
/// Queries whose values are passed as parameters (named "@name" in the text) rather than written
/// into it.
/// </summary>
public sealed partial class SQLite
{
	public void ExecuteNonQuery(string query, Dictionary<string, object> parameters)
	{
		_db.ExecuteNonQuery(query, parameters);
	}

	public DataTable ExecuteQuery(string query, Dictionary<string, object> parameters)
	{
		return _db.ExecuteQuery(query, parameters);
	}
}
