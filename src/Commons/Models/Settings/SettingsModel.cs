using System;
using System.Collections.Generic;

namespace Commons.Models.Settings
{
	/// <summary>
	/// The settings loaded at start, one object per settings type. AddSetting replaces an object of
	/// the same type, so loading again keeps only the newest settings.
	/// </summary>
	public class SettingsModel : ISettingsModel
	{
		private static SettingsModel instance;

		private readonly Dictionary<Type, ISettings> settings = new Dictionary<Type, ISettings>();

		public static SettingsModel Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SettingsModel();
				}
				return instance;
			}
		}

		public void AddSetting(ISettings setting)
		{
			settings[setting.GetType()] = setting;
		}

		/// <summary>
		/// Throws KeyNotFoundException when no settings of type T were loaded, so a missing
		/// settings file shows where it is first needed.
		/// </summary>
		public T GetSettings<T>() where T : ISettings
		{
			ISettings setting;
			if (!settings.TryGetValue(typeof(T), out setting))
			{
				throw new KeyNotFoundException("Settings not loaded: " + typeof(T).Name);
			}
			return (T) setting;
		}
	}
}
