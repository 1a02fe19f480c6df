using System.Collections.Generic;
using Commons.Injector;
using Commons.Locale;
using UnityEngine;

/// <summary>
/// Fills the localized text of its GameObject's label with values by key ("actionName",
/// "levelUnlocked", ...): the translation of its key, where "{name}" stands for the translation of
/// that value (a value with no translation shows as it is). Refresh replaces the values the text
/// shows.
/// </summary>
public class LocaleFiller : MonoBehaviour
{
	public string key;
	public UILabel label;

	public Dictionary<string, object> Values { get; private set; }

	public void Refresh(Dictionary<string, object> values)
	{
		Values = values;
		I18n i18n = Context.Instance.GetObject<I18n>("i18n");
		string text = i18n[key];
		foreach (KeyValuePair<string, object> value in values)
		{
			text = text.Replace("{" + value.Key + "}", i18n[value.Value.ToString()]);
		}
		label.text = text;
	}
}
