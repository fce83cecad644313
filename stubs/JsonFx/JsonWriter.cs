// Stand-in for JsonFx 1.x's JsonWriter (namespace JsonFx.Json), handing the writing on to Newtonsoft.Json
// with JsonFx's output: compact, objects by their public fields and properties, enums by name, and
// floating-point numbers in round-trip form without a forced ".0" (2.0 is written 2, as JsonFx does).
using System;
using System.Globalization;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		private static readonly Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings
		{
			Formatting = Newtonsoft.Json.Formatting.None,
			Converters = { new Newtonsoft.Json.Converters.StringEnumConverter(), new NumberConverter() }
		};

		public static string Serialize(object value)
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject(value, settings);
		}

		private sealed class NumberConverter : Newtonsoft.Json.JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return objectType == typeof(double) || objectType == typeof(float);
			}

			public override bool CanRead
			{
				get { return false; }
			}

			public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}

			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
			{
				string text = value is float ? ((float)value).ToString("r", CultureInfo.InvariantCulture) : ((double)value).ToString("r", CultureInfo.InvariantCulture);
				writer.WriteRawValue(text);
			}
		}
	}
}
