using UnityEngine;

namespace Commons.Resource
{
	/// <summary>
	/// Reads text assets through Unity's Resources. The path has no extension, for example
	/// "Data/context".
	/// </summary>
	public static class ResourceLoader
	{
		/// <summary>
		/// The asset's text, or null when there is no text asset at that path.
		/// </summary>
		public static string LoadText(string path)
		{
			TextAsset asset = Resources.Load(path) as TextAsset;
			return asset == null ? null : asset.text;
		}
	}
}
