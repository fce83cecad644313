// Stand-in for the SqliteDatabase plug-in (with its own DataTable/DataRow), handing the work on to
// Microsoft.Data.Sqlite: the database is the file of that name under Application.persistentDataPath, opened for
// each statement and closed after it, so the game can copy and hash the file between statements. Values come
// back in the types the game reads them as: INTEGER as int (it unboxes them as int), REAL as float (it fills
// float fields such as Setting.value from rows by reflection), TEXT as string, BLOB as byte[], NULL as null.
// The game's SQL writes text values in double quotes, which SQLite reads as text where they name no column
// (its legacy rule); the bundled SQLite has that rule off, so each connection turns it back on.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
	private readonly string pathDB;

	public SqliteDatabase(string dbName)
	{
		pathDB = Path.Combine(Application.persistentDataPath, dbName);
	}

	/// <summary>
	/// Runs a statement that gives no rows; a failing statement throws SqliteException.
	/// </summary>
	public void ExecuteNonQuery(string query)
	{
		ExecuteNonQuery(query, null);
	}

	/// <summary>
	/// The same, with values given as parameters (named "@name" in the statement) rather than written into it.
	/// </summary>
	public void ExecuteNonQuery(string query, Dictionary<string, object> parameters)
	{
		using (SqliteConnection connection = Open())
		using (SqliteCommand command = Command(connection, query, parameters))
		{
			try
			{
				command.ExecuteNonQuery();
			}
			catch (Microsoft.Data.Sqlite.SqliteException e)
			{
				throw new SqliteException("SQLite error: " + e.Message + " in query: " + query);
			}
		}
	}

	/// <summary>
	/// Runs a statement and gives its rows, each readable by column name.
	/// </summary>
	public DataTable ExecuteQuery(string query)
	{
		return ExecuteQuery(query, null);
	}

	/// <summary>
	/// The same, with values given as parameters (named "@name" in the statement) rather than written into it.
	/// </summary>
	public DataTable ExecuteQuery(string query, Dictionary<string, object> parameters)
	{
		DataTable dataTable = new DataTable();
		using (SqliteConnection connection = Open())
		using (SqliteCommand command = Command(connection, query, parameters))
		{
			try
			{
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						DataRow row = new DataRow();
						for (int i = 0; i < reader.FieldCount; i++)
						{
							row[reader.GetName(i)] = ToValue(reader.GetValue(i));
						}
						dataTable.Rows.Add(row);
					}
				}
			}
			catch (Microsoft.Data.Sqlite.SqliteException e)
			{
				throw new SqliteException("SQLite error: " + e.Message + " in query: " + query);
			}
		}
		return dataTable;
	}

	private static SqliteCommand Command(SqliteConnection connection, string query, Dictionary<string, object> parameters)
	{
		SqliteCommand command = connection.CreateCommand();
		command.CommandText = query;
		if (parameters != null)
		{
			foreach (KeyValuePair<string, object> parameter in parameters)
			{
				command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
			}
		}
		return command;
	}

	private SqliteConnection Open()
	{
		SqliteConnection connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = pathDB, Pooling = false }.ToString());
		try
		{
			connection.Open();
		}
		catch (Microsoft.Data.Sqlite.SqliteException e)
		{
			connection.Dispose();
			throw new SqliteException("Could not open database file: " + pathDB + " (" + e.Message + ")");
		}
		int result;
		SQLitePCL.raw.sqlite3_db_config(connection.Handle, SQLitePCL.raw.SQLITE_DBCONFIG_DQS_DML, 1, out result);
		SQLitePCL.raw.sqlite3_db_config(connection.Handle, SQLitePCL.raw.SQLITE_DBCONFIG_DQS_DDL, 1, out result);
		return connection;
	}

	private static object ToValue(object value)
	{
		if (value is long)
		{
			return unchecked((int)(long)value);
		}
		if (value is double)
		{
			return (float)(double)value;
		}
		if (value is DBNull)
		{
			return null;
		}
		return value;
	}
}
