// Stand-in for JsonFx 1.x's JsonReader (namespace JsonFx.Json), handing the parsing on to Newtonsoft.Json and
// giving back what JsonFx gives: a JSON object as Dictionary<string, object>; an array as a typed array when
// all its items share one type (string[], int[], Dictionary<string, object>[], …) and object[] otherwise
// (also when empty); whole numbers as int (long past int's range), other numbers as double; strings stay
// strings (no date parsing). Deserialize<T> fills typed objects by public field and property name, and
// members typed object (and a Hashtable member's values) inside them get the same shapes.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	public class JsonReader
	{
		private static readonly Newtonsoft.Json.JsonSerializer serializer = Newtonsoft.Json.JsonSerializer.Create(
			new Newtonsoft.Json.JsonSerializerSettings
			{
				DateParseHandling = Newtonsoft.Json.DateParseHandling.None,
				FloatParseHandling = Newtonsoft.Json.FloatParseHandling.Double,
				// As JsonFx: a null leaves a member at its default, and a member's list or dictionary is
				// replaced, not added to.
				NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
				ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace,
				Converters = { new ShapeConverter() }
			});

		/// <summary>
		/// Reads the text as T; empty text gives default(T), text that is not JSON throws.
		/// </summary>
		public static T Deserialize<T>(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return default(T);
			}
			using (var reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(value)))
			{
				reader.DateParseHandling = Newtonsoft.Json.DateParseHandling.None;
				reader.FloatParseHandling = Newtonsoft.Json.FloatParseHandling.Double;
				return serializer.Deserialize<T>(reader);
			}
		}

		internal static object ToShape(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var dictionary = new Dictionary<string, object>();
					foreach (JProperty property in ((JObject)token).Properties())
					{
						dictionary[property.Name] = ToShape(property.Value);
					}
					return dictionary;
				case JTokenType.Array:
					return ToArray((JArray)token);
				case JTokenType.Integer:
					object number = ((JValue)token).Value;
					if (number is System.Numerics.BigInteger)
					{
						return (double)(System.Numerics.BigInteger)number;
					}
					long whole = Convert.ToInt64(number);
					if (whole >= int.MinValue && whole <= int.MaxValue)
					{
						return (int)whole;
					}
					return whole;
				case JTokenType.Float:
					return Convert.ToDouble(((JValue)token).Value);
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}

		private static Array ToArray(JArray array)
		{
			var items = new object[array.Count];
			Type itemType = null;
			bool mixed = false, sawNull = false;
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = ToShape(array[i]);
				if (items[i] == null)
				{
					sawNull = true;
				}
				else if (itemType == null)
				{
					itemType = items[i].GetType();
				}
				else if (itemType != items[i].GetType())
				{
					mixed = true;
				}
			}
			if (mixed || itemType == null || (sawNull && itemType.IsValueType))
			{
				return items;
			}
			Array typed = Array.CreateInstance(itemType, items.Length);
			Array.Copy(items, typed, items.Length);
			return typed;
		}

		// Members and values typed object, and the values of a Hashtable member, get the shapes above
		// instead of Newtonsoft's JToken.
		private sealed class ShapeConverter : Newtonsoft.Json.JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return objectType == typeof(object) || objectType == typeof(System.Collections.Hashtable);
			}

			public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
			{
				object shape = ToShape(JToken.ReadFrom(reader));
				if (objectType == typeof(object) || shape == null)
				{
					return shape;
				}
				return new System.Collections.Hashtable((Dictionary<string, object>)shape);
			}

			public override bool CanWrite
			{
				get { return false; }
			}

			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}
	}
}
