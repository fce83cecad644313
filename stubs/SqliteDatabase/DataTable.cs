// Stand-in for the SqliteDatabase plug-in's own DataTable and DataRow (not System.Data's): the rows of a query,
// each a dictionary from column name to value; a name the row does not hold reads as null.
using System.Collections.Generic;

public class DataTable
{
	public DataTable()
	{
		Rows = new List<DataRow>();
	}

	public List<DataRow> Rows { get; private set; }
}

public class DataRow : Dictionary<string, object>
{
	public new object this[string column]
	{
		get
		{
			object value;
			return TryGetValue(column, out value) ? value : null;
		}
		set
		{
			base[column] = value;
		}
	}
}
