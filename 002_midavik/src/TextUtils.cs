using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Text templates of the labels: tags such as "{reviveCost}" are replaced by values, and plural
/// forms are written "{key|singular|plural}", chosen by the count stored under key.
/// </summary>
public static class TextUtils
{
	private static readonly Regex PLURAL = new Regex(@"\{(\w+)\|([^|}]*)\|([^}]*)\}");

	public static string FillTags(string text, Dictionary<string, string> tags)
	{
		if (text == null)
		{
			return null;
		}
		foreach (KeyValuePair<string, string> tag in tags)
		{
			text = text.Replace(tag.Key, tag.Value);
		}
		return text;
	}

	/// <summary>
	/// A count of exactly 1 takes the singular form; any other count, the plural. A key with no
	/// count is left as written.
	/// </summary>
	public static string HandlePlurarl(string text, Dictionary<string, int> counts)
	{
		if (text == null)
		{
			return null;
		}
		return PLURAL.Replace(text, delegate(Match m)
		{
			int count;
			if (!counts.TryGetValue(m.Groups[1].Value, out count))
			{
				return m.Value;
			}
			return count == 1 ? m.Groups[2].Value : m.Groups[3].Value;
		});
	}
}
