using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Commons.Injector.Dtos;
using Commons.Resource;

namespace Calnorex.Commons.Settings
{
	/// <summary>
	/// Properties of this device's build, read once from the text asset Data/local-properties in
	/// the form &lt;settings&gt;&lt;key name="proxy.host" value="..."/&gt;&lt;/settings&gt;. A
	/// missing file means no properties. Every getter gives null for a key that is absent or
	/// whose value does not convert.
	/// </summary>
	public static class LocalProperties
	{
		public const string Path = "Data/local-properties";

		private static Dictionary<string, string> properties;

		public static string GetStringProperty(string key)
		{
			string value;
			Properties.TryGetValue(key, out value);
			return value;
		}

		public static int? GetIntProperty(string key)
		{
			int value;
			if (int.TryParse(GetStringProperty(key), out value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// "true" or "false", in any case.
		/// </summary>
		public static bool? GetBoolProperty(string key)
		{
			bool value;
			if (bool.TryParse(GetStringProperty(key), out value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// The value read as a name of T, for example "TEST" for Profile.TEST.
		/// </summary>
		public static T? GetEnum<T>(string key, bool ignoreCase) where T : struct
		{
			T value;
			string text = GetStringProperty(key);
			if (text != null && Enum.TryParse(text, ignoreCase, out value))
			{
				return value;
			}
			return null;
		}

		private static Dictionary<string, string> Properties
		{
			get
			{
				if (properties == null)
				{
					properties = Load();
				}
				return properties;
			}
		}

		/// <summary>
		/// A key given twice keeps its last value.
		/// </summary>
		private static Dictionary<string, string> Load()
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			string text = ResourceLoader.LoadText(Path);
			if (text == null)
			{
				return result;
			}
			ProfileDto dto = (ProfileDto) new XmlSerializer(typeof(ProfileDto)).Deserialize(new StringReader(text));
			if (dto.Objects != null)
			{
				foreach (ProfileKeyDto key in dto.Objects)
				{
					result[key.Name] = key.Value;
				}
			}
			return result;
		}
	}
}
