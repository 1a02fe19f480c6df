using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Commons.Utils
{
	/// <summary>
	/// One JSON value of any kind. Integers are kept as long and other numbers as double or float,
	/// so integral values keep their type. The implicit conversions let JSONObject.Add take plain
	/// values. ToString gives the value as JSON text.
	/// </summary>
	public class JSONValue
	{
		private readonly object value;

		public JSONValue(string value) : this(value == null ? JSONValueType.Null : JSONValueType.String, value)
		{
		}

		private JSONValue(JSONValueType type, object value)
		{
			Type = type;
			this.value = value;
		}

		public JSONValueType Type { get; private set; }

		/// <summary>
		/// The object, or null when the value is of another kind.
		/// </summary>
		public JSONObject Obj
		{
			get { return value as JSONObject; }
		}

		/// <summary>
		/// The string; a number gives its text. Null for the other kinds.
		/// </summary>
		public string Str
		{
			get
			{
				if (Type == JSONValueType.Integer || Type == JSONValueType.Float)
				{
					return Convert.ToString(value, CultureInfo.InvariantCulture);
				}
				return value as string;
			}
		}

		/// <summary>
		/// The held value: string, long, float, double, bool, JSONObject, JSONArray or null.
		/// </summary>
		internal object Value
		{
			get { return value; }
		}

		public static implicit operator JSONValue(string value)
		{
			return new JSONValue(value);
		}

		public static implicit operator JSONValue(bool value)
		{
			return new JSONValue(JSONValueType.Boolean, value);
		}

		public static implicit operator JSONValue(int value)
		{
			return new JSONValue(JSONValueType.Integer, (long) value);
		}

		public static implicit operator JSONValue(long value)
		{
			return new JSONValue(JSONValueType.Integer, value);
		}

		public static implicit operator JSONValue(float value)
		{
			return new JSONValue(JSONValueType.Float, value);
		}

		public static implicit operator JSONValue(double value)
		{
			return new JSONValue(JSONValueType.Float, value);
		}

		public static implicit operator JSONValue(JSONObject value)
		{
			return value == null ? new JSONValue(JSONValueType.Null, null) : new JSONValue(JSONValueType.Object, value);
		}

		public static implicit operator JSONValue(JSONArray value)
		{
			return value == null ? new JSONValue(JSONValueType.Null, null) : new JSONValue(JSONValueType.Array, value);
		}

		public override string ToString()
		{
			return ToJson(this);
		}

		/// <summary>
		/// Builds the value from a System.Text.Json element, recursively.
		/// </summary>
		internal static JSONValue FromElement(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					JSONObject obj = new JSONObject();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						obj.Add(property.Name, FromElement(property.Value));
					}
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in element.EnumerateArray())
					{
						array.Add(FromElement(item));
					}
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long integer;
					if (element.TryGetInt64(out integer))
					{
						return integer;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return new JSONValue(JSONValueType.Null, null);
			}
		}

		/// <summary>
		/// Parses text into a value with System.Text.Json; bad input gives null.
		/// </summary>
		internal static JSONValue ParseValue(string text)
		{
			if (text == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(text))
				{
					return FromElement(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		internal static string ToJson(JSONValue value)
		{
			JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
				{
					value.Write(writer);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		internal void Write(Utf8JsonWriter writer)
		{
			switch (Type)
			{
				case JSONValueType.String:
					writer.WriteStringValue((string) value);
					break;
				case JSONValueType.Integer:
					writer.WriteNumberValue((long) value);
					break;
				case JSONValueType.Float:
					if (value is float)
					{
						writer.WriteNumberValue((float) value);
					}
					else
					{
						writer.WriteNumberValue((double) value);
					}
					break;
				case JSONValueType.Boolean:
					writer.WriteBooleanValue((bool) value);
					break;
				case JSONValueType.Object:
					((JSONObject) value).Write(writer);
					break;
				case JSONValueType.Array:
					((JSONArray) value).Write(writer);
					break;
				default:
					writer.WriteNullValue();
					break;
			}
		}
	}
}
