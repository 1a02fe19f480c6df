using UnityEngine;

namespace Commons.Utils
{
	/// <summary>
	/// Finds the children of a GameObject by name or by path ("iconHolder/icon").
	/// </summary>
	public static class GameObjectExtensions
	{
		/// <summary>
		/// The child at the path, or null when there is none.
		/// </summary>
		public static GameObject GetGameObjectByName(this GameObject gameObject, string path)
		{
			Transform child = gameObject.transform.Find(path);
			return child == null ? null : child.gameObject;
		}

		/// <summary>
		/// The component T of the child at the path; default when either is missing.
		/// </summary>
		public static T GetItemByName<T>(this GameObject gameObject, string path)
		{
			GameObject child = gameObject.GetGameObjectByName(path);
			return child == null ? default(T) : child.GetComponent<T>();
		}
	}
}
