// Stand-in for the SqliteDatabase plug-in's SqliteException, thrown when a database cannot be opened or a
// statement fails.
using System;

public class SqliteException : Exception
{
	public SqliteException(string message) : base(message)
	{
	}
}
