using System.Collections;
using System.Collections.Generic;

namespace Commons.Utils
{
	/// <summary>
	/// Converts between JSON values and plain dictionaries and lists. Objects map to
	/// Dictionary&lt;string, object&gt;, arrays to List&lt;object&gt;, integers to long and other
	/// numbers to double.
	/// </summary>
	public static class JSONHelper
	{
		/// <summary>
		/// Keys are taken as text. Values may be strings, numbers, booleans, null, dictionaries or
		/// lists; any other value is stored as its text.
		/// </summary>
		public static JSONObject GetJSON(IDictionary dictionary)
		{
			JSONObject result = new JSONObject();
			foreach (DictionaryEntry entry in dictionary)
			{
				result.Add(entry.Key.ToString(), ToValue(entry.Value));
			}
			return result;
		}

		public static JSONValue GetJSONValue(IList<long> list)
		{
			JSONArray array = new JSONArray();
			foreach (long item in list)
			{
				array.Add(item);
			}
			return array;
		}

		public static JSONValue GetJSONValue(IList<string> list)
		{
			JSONArray array = new JSONArray();
			foreach (string item in list)
			{
				array.Add(item);
			}
			return array;
		}

		public static IDictionary Map(JSONObject json)
		{
			return MapObject(json);
		}

		/// <summary>
		/// Null when the text is not a JSON object.
		/// </summary>
		public static Dictionary<string, object> Parse(string text)
		{
			JSONObject json = JSONObject.Parse(text);
			return json == null ? null : MapObject(json);
		}

		private static Dictionary<string, object> MapObject(JSONObject json)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			foreach (string key in json.Keys)
			{
				result[key] = MapValue(json.GetValue(key));
			}
			return result;
		}

		private static object MapValue(JSONValue value)
		{
			switch (value.Type)
			{
				case JSONValueType.Object:
					return MapObject(value.Obj);
				case JSONValueType.Array:
					List<object> list = new List<object>();
					foreach (JSONValue item in (JSONArray) value.Value)
					{
						list.Add(MapValue(item));
					}
					return list;
				case JSONValueType.Float:
					return System.Convert.ToDouble(value.Value);
				default:
					return value.Value;
			}
		}

		private static JSONValue ToValue(object value)
		{
			if (value == null)
			{
				return null;
			}
			if (value is string)
			{
				return (string) value;
			}
			if (value is bool)
			{
				return (bool) value;
			}
			if (value is int || value is long)
			{
				return System.Convert.ToInt64(value);
			}
			if (value is float || value is double)
			{
				return System.Convert.ToDouble(value);
			}
			if (value is IDictionary)
			{
				return GetJSON((IDictionary) value);
			}
			if (value is IEnumerable)
			{
				JSONArray array = new JSONArray();
				foreach (object item in (IEnumerable) value)
				{
					array.Add(ToValue(item));
				}
				return array;
			}
			return value.ToString();
		}
	}
}
