/*
 * String key/value preferences: read all as a dictionary, read one, or save one.
 */
using System.Collections.Generic;

namespace Commons.Daos.Prefs {
	public interface IPrefsDao {
		Dictionary<string, string> Get();
		string GetValue(string key);
		void Save(string key, string value);
	}
}
