using System;
using System.Collections.Generic;

namespace Commons.Models.Settings.Serialization
{
	/// <summary>
	/// A sorted dictionary marked serializable, so the objects holding one can be serialized.
	/// </summary>
	[Serializable]
	public class SerializableSortedDictionary<K, V> : SortedDictionary<K, V>
	{
	}
}
