/*
 * Turns a string-keyed dictionary of client variables into typed properties. Assigning Raw fills
 * every property at once through the TryGetValue overloads; each falls back to a default and logs
 * a warning when its key is absent, or logs an error when conversion throws. The asset bundle map
 * is parsed entry by entry into AssetBundleRef values. A shared instance is reachable through
 * Instance and Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commons.Assets;
using Commons.Utils;

namespace Commons.Daos.Users
{
	public class UnityWebVars
	{
		private static UnityWebVars instance = new UnityWebVars();

		public static UnityWebVars Create()
		{
			return instance;
		}

		public static UnityWebVars Instance
		{
			get { return instance; }
		}

		public UnityWebVars()
		{
		}

		private Dictionary<string, object> raw;

		public Dictionary<string, object> Raw
		{
			set
			{
				raw = value;

				// Assigning null stores null but leaves every property as it was.
				if (raw != null)
				{
					// Neither the raw dump (a dictionary shows only its type) nor the summary below
					// logs the login tokens or the session key.
					Debug.LogFormat("Set UnityWebVars RAW={0}", raw);

					UserId = TryGetValue<long>(raw, "userId");
					TelrilorId = TryGetValue<long>(raw, "telrilorId");
					TelrilorToken = TryGetValue<string>(raw, "telrilorToken");
					FbToken = TryGetValue<string>(raw, "fbToken");
					Language = TryGetValue<string>(raw, "lang");
					SK = TryGetValue<string>(raw, "sk");
					FirstRun = TryGetValue<bool>(raw, "firstRun");
					Env = TryGetValue<string>(raw, "env");
					BuildRevision = TryGetValue<int>(raw, "buildRevision");
					// A missing or unparseable assetBundles entry yields an empty dictionary, not
					// null.
					AssetBundles = TryGetValue<Dictionary<string, AssetBundleRef>>(raw, "assetBundles", ParseAssetBundles, new Dictionary<string, AssetBundleRef>());
					
					Debug.LogFormat("UnityWebVars={0}", this);
				}
			}
		}

		public long UserId { get; protected set; }
		public long TelrilorId { get; protected set; }
		public string TelrilorToken { get; protected set; }
		public string FbToken { get; protected set; }
		public string Language { get; protected set; }
		public string SK { get; protected set; }
		public bool FirstRun { get; protected set; }
		public string Env { get; protected set; }
		public int BuildRevision { get; protected set; }
		public Dictionary<string, AssetBundleRef> AssetBundles { get; protected set; }

		public override string ToString()
		{
			return string.Format("[UnityWebVars: UserId={0}, TelrilorId={1}, FirstRun={2}, Language={3}, Env={4}, BuildRevision={5}, AssetBundles={6}]",
				UserId,
				TelrilorId,
				FirstRun,
				Language,
				Env,
				BuildRevision,
				CollectionsHelper.ToString<string, AssetBundleRef>(AssetBundles)
			);
		}

		private T TryGetValue<T>(Dictionary<string, object> raw, string key)
		{
			return TryGetValue<T>(raw, key, default(T));
		}

		private T TryGetValue<T>(Dictionary<string, object> raw, string key, T defVal)
		{
			// Convert.ChangeType handles widening and narrowing, so a double 42.0 or a string "42"
			// read as long gives 42. A value that cannot convert throws, and the overload below
			// catches it.
			return TryGetValue<T>(raw, key, obj => (T) Convert.ChangeType(obj, typeof(T)), defVal);
		}

		private T TryGetValue<T>(Dictionary<string, object> raw, string key, Func<object, T> parse, T defVal)
		{
			object val = null;
			// For key "env" holding "dev", parse returns "dev". If the key is absent, only a
			// warning is logged and defVal comes back.
			if (raw.TryGetValue(key, out val))
			{
				try
				{
					return parse(val);
				}
				catch (Exception e)
				{
					Debug.LogErrorFormat("Error parsing {0}={1} from UnityWebVars of type {2}. {3}", key, val, typeof(T).Name, e.Message);
				}
			}
			else
			{
				Debug.LogWarningFormat("Cannot find var={0} from UnityWebVars", key);
			}

			return defVal;
		}
		
		private Dictionary<string, AssetBundleRef> ParseAssetBundles(object o)
		{
			// If the value is not a Dictionary<string, object>, this cast throws. The calling
			// TryGetValue catches it, so the whole map falls back to its default.
			var dict = (Dictionary<string, object>) o;

			return dict.ToDictionary(item => item.Key, item => ParseAssetBundle(item.Value));
		}

		private AssetBundleRef ParseAssetBundle(object o)
		{
			var dict = (Dictionary<string, object>) o;
			var url = TryGetValue<string>(dict, "url");
			var crc = TryGetValue<uint>(dict, "crc");
			var size = TryGetValue<long>(dict, "size");
			// A custom parser is needed here because Convert.ChangeType cannot target
			// Nullable<int>. A missing level stays null.
			var level = TryGetValue<int?>(dict, "level", obj => Convert.ToInt32(obj), null);

			return new AssetBundleRef(url, crc, size, level);
		}
	}
}
