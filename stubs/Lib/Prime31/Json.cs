// Stand-in for Prime31's JSON helpers (Json.encode, the toJson extension, Utils.logObject) over
// System.Text.Json, and for the namespaces P31, P31.Json and P31.Http that the game imports and uses nothing from.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Prime31
{
	public static class Json
	{
		public static string encode(object obj)
		{
			return JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
		}

		/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long.</summary>
		internal static object decode(string json)
		{
			using(JsonDocument doc = JsonDocument.Parse(json))
			{
				return ToObject(doc.RootElement);
			}
		}

		private static object ToObject(JsonElement e)
		{
			switch(e.ValueKind)
			{
				case JsonValueKind.Object:
					var map = new Dictionary<string, object>();
					foreach(JsonProperty p in e.EnumerateObject()) map[p.Name] = ToObject(p.Value);
					return map;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach(JsonElement item in e.EnumerateArray()) list.Add(ToObject(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}

	public static class JsonExtensions
	{
		public static string toJson(this Dictionary<string, object> obj)
		{
			return Json.encode(obj);
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Console.WriteLine(Json.encode(obj));
		}
	}
}

// The namespaces exist only because the game imports them.
namespace P31 { internal class NamespaceMarker { } }
namespace P31.Json { internal class NamespaceMarker { } }
namespace P31.Http { internal class NamespaceMarker { } }
