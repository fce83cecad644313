// Stand-in for the MiniJSON extensions (prime31's MiniJsonExtensions.hashtableFromJson), handing the
// parsing on to Newtonsoft.Json and giving back MiniJSON's shapes: a JSON object as Hashtable, an array as
// ArrayList, every number as double; text that is not a JSON object gives null, as MiniJSON does.
using System.Collections;
using Newtonsoft.Json.Linq;

public static class MiniJsonExtensions
{
	public static Hashtable hashtableFromJson(this string json)
	{
		JToken token;
		try
		{
			using (var reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(json)))
			{
				reader.DateParseHandling = Newtonsoft.Json.DateParseHandling.None;
				token = JToken.ReadFrom(reader);
			}
		}
		catch (Newtonsoft.Json.JsonException)
		{
			return null;
		}
		return ToShape(token) as Hashtable;
	}

	private static object ToShape(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				Hashtable table = new Hashtable();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					table[property.Name] = ToShape(property.Value);
				}
				return table;
			case JTokenType.Array:
				ArrayList list = new ArrayList();
				foreach (JToken item in (JArray)token)
				{
					list.Add(ToShape(item));
				}
				return list;
			case JTokenType.Integer:
			case JTokenType.Float:
				return token.Value<double>();
			case JTokenType.Null:
				return null;
			default:
				return ((JValue)token).Value;
		}
	}
}
