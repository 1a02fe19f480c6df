namespace Commons.Models.Settings {
	/// <summary>
	/// Marks a group of settings that the settings model holds and finds by its type.
	/// </summary>
	public interface ISettings {
	}
}
