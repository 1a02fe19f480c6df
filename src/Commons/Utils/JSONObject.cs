using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace Commons.Utils
{
	/// <summary>
	/// A JSON object that keeps its keys in the order they were added. The getters give the type's
	/// default (null, 0 or false) for a missing key or a value of another kind. ToString gives
	/// JSON text.
	/// </summary>
	public class JSONObject
	{
		private readonly List<string> keys = new List<string>();
		private readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		public IEnumerable<string> Keys
		{
			get { return keys; }
		}

		/// <summary>
		/// A key added again keeps its place and takes the new value. A null value is stored as
		/// JSON null. Returns this object, so calls can be chained.
		/// </summary>
		public JSONObject Add(string key, JSONValue value)
		{
			if (!values.ContainsKey(key))
			{
				keys.Add(key);
			}
			values[key] = value ?? new JSONValue((string) null);
			return this;
		}

		public string GetString(string key)
		{
			JSONValue value = GetValue(key);
			return value == null ? null : value.Str;
		}

		public int GetInteger(string key)
		{
			return (int) GetLong(key);
		}

		public long GetLong(string key)
		{
			JSONValue value = GetValue(key);
			if (value != null && value.Type == JSONValueType.Integer)
			{
				return (long) value.Value;
			}
			return (long) GetNumber(key);
		}

		public float GetFloat(string key)
		{
			return (float) GetNumber(key);
		}

		public bool GetBoolean(string key)
		{
			JSONValue value = GetValue(key);
			return value != null && value.Type == JSONValueType.Boolean && (bool) value.Value;
		}

		public JSONObject GetObject(string key)
		{
			JSONValue value = GetValue(key);
			return value == null ? null : value.Obj;
		}

		public JSONArray GetArray(string key)
		{
			JSONValue value = GetValue(key);
			return value == null ? null : value.Value as JSONArray;
		}

		/// <summary>
		/// Parses JSON text whose top level is an object. Null text, bad JSON or another top
		/// level give null.
		/// </summary>
		public static JSONObject Parse(string text)
		{
			JSONValue value = JSONValue.ParseValue(text);
			return value == null ? null : value.Obj;
		}

		public override string ToString()
		{
			return JSONValue.ToJson(this);
		}

		internal JSONValue GetValue(string key)
		{
			JSONValue value;
			values.TryGetValue(key, out value);
			return value;
		}

		private double GetNumber(string key)
		{
			JSONValue value = GetValue(key);
			if (value == null || (value.Type != JSONValueType.Integer && value.Type != JSONValueType.Float))
			{
				return 0;
			}
			return Convert.ToDouble(value.Value, CultureInfo.InvariantCulture);
		}

		internal void Write(Utf8JsonWriter writer)
		{
			writer.WriteStartObject();
			foreach (string key in keys)
			{
				writer.WritePropertyName(key);
				values[key].Write(writer);
			}
			writer.WriteEndObject();
		}
	}
}
