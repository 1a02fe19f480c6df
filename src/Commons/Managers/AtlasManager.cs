using System.Collections.Generic;
using UnityEngine;

namespace Commons.Managers
{
	/// <summary>
	/// Loads sprite atlases from their prefabs and keeps each one, so every caller shares it.
	/// </summary>
	public class AtlasManager
	{
		private Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

		/// <summary>
		/// Null when there is no atlas at the path.
		/// </summary>
		public UIAtlas LoadAtlas(string path)
		{
			UIAtlas atlas;

			if (!atlases.TryGetValue(path, out atlas) || atlas == null)
			{
				atlas = (UIAtlas) Resources.Load(path, typeof(UIAtlas));
				atlases[path] = atlas;
			}

			return atlas;
		}
	}
}
