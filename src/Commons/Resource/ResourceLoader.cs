using System.IO;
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
		/// The asset's text, or null when there is no text asset at that path. A file unpacked
		/// under persistentDataPath/resources (such as the i18n download) with that path and any
		/// extension wins over the shipped asset.
		/// </summary>
		public static string LoadText(string path)
		{
			string dir = Path.Combine(Application.persistentDataPath, "resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length > 0)
			{
				return File.ReadAllText(files[0]);
			}
			TextAsset asset = Resources.Load(path) as TextAsset;
			return asset == null ? null : asset.text;
		}
	}
}
