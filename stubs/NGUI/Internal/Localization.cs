// Stand-in for NGUI 3.x (Tasharen Entertainment): Localization, reading NGUI's CSV text asset
// "Localization" (first row: KEY and the language names; one row per key). Written from the
// game's calls; not the NGUI source.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> mDictionary;

	/// <summary>The language column in use: the one stored under "Language", else the first.</summary>
	static public string language { get; private set; }

	/// <summary>The text of the key in the current language; an unknown key comes back as it is.</summary>
	static public string Get (string key)
	{
		if (mDictionary == null) Load();
		string val;
		if (key != null && mDictionary.TryGetValue(key, out val)) return val;
		return key;
	}

	static void Load ()
	{
		mDictionary = new Dictionary<string, string>();
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) return;

		List<List<string>> rows = ReadCSV(asset.text);
		if (rows.Count == 0) return;
		List<string> header = rows[0];
		string wanted = PlayerPrefs.GetString("Language", header.Count > 1 ? header[1] : "");
		int column = header.IndexOf(wanted);
		if (column < 1) column = 1;
		language = column < header.Count ? header[column] : wanted;

		for (int r = 1; r < rows.Count; ++r)
		{
			List<string> row = rows[r];
			if (row.Count < 2 || string.IsNullOrEmpty(row[0])) continue;
			string val = column < row.Count ? row[column] : row[1];
			mDictionary[row[0]] = val.Replace("\\n", "\n");
		}
	}

	/// <summary>CSV rows: fields split by commas, quoted fields may hold commas, "" and line breaks.</summary>
	static List<List<string>> ReadCSV (string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); ++i; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Length = 0; }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ++i;
				row.Add(field.ToString());
				field.Length = 0;
				if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
				row = new List<string>();
			}
			else field.Append(c);
		}
		row.Add(field.ToString());
		if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
		return rows;
	}
}
