/*
 * Settings parser with a Load step, a coroutine Parse into an ISettingsModel, and object counts.
 */
using System.Collections;

namespace Commons.Models.Settings.Parsers {
	public interface ISettingsParser {
		int NumObjects { get; }
		int TotalObjects { get; }
		void Load();
		IEnumerator Parse(ParserContext context, ISettingsModel settingsModel);
	}
}
