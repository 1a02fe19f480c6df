/*
 * Registry of ISettings objects, retrieved by their type T.
 */
namespace Commons.Models.Settings {
	public interface ISettingsModel {
		void AddSetting(ISettings settings);
		T GetSettings<T>() where T : ISettings;
	}
}
