using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds data for the handlers of its GameObject (a button's action name and the like).
/// </summary>
public class DataComponent : MonoBehaviour
{
	private Dictionary<string, object> data;

	/// <summary>
	/// Made on first use, so every copy of a prefab gets its own.
	/// </summary>
	public Dictionary<string, object> Data
	{
		get { return data ?? (data = new Dictionary<string, object>()); }
	}
}
