using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the localized texts of its GameObject with values by key ("actionName", "levelUnlocked",
/// ...). Refresh replaces the values the texts show.
/// </summary>
public class LocaleFiller : MonoBehaviour
{
	public Dictionary<string, object> Values { get; private set; }

	public void Refresh(Dictionary<string, object> values)
	{
		Values = values;
	}
}
