using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Commons.Utils
{
	/// <summary>
	/// An ordered list of JSON values. ToString gives JSON text.
	/// </summary>
	public class JSONArray : IEnumerable<JSONValue>
	{
		private readonly List<JSONValue> items = new List<JSONValue>();

		public int Length
		{
			get { return items.Count; }
		}

		public JSONValue this[int index]
		{
			get { return items[index]; }
		}

		/// <summary>
		/// A null value is stored as JSON null.
		/// </summary>
		internal void Add(JSONValue value)
		{
			items.Add(value ?? new JSONValue((string) null));
		}

		/// <summary>
		/// Parses JSON text whose top level is an array. Null text, bad JSON or another top
		/// level give null.
		/// </summary>
		public static JSONArray Parse(string text)
		{
			JSONValue value = JSONValue.ParseValue(text);
			return value == null ? null : value.Value as JSONArray;
		}

		public IEnumerator<JSONValue> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return JSONValue.ToJson(this);
		}

		internal void Write(Utf8JsonWriter writer)
		{
			writer.WriteStartArray();
			foreach (JSONValue item in items)
			{
				item.Write(writer);
			}
			writer.WriteEndArray();
		}
	}
}
