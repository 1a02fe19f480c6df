using System.Collections;
using UnityEngine;

namespace Commons.Services.Unity
{
	/// <summary>
	/// Lets services that are no MonoBehaviour run coroutines. It lives on the loader's manager
	/// object, so its coroutines survive scene loads.
	/// </summary>
	public class CoroutineRunner : MonoBehaviour, ICoroutineRunner
	{
		public Coroutine Execute(IEnumerator action)
		{
			return StartCoroutine(action);
		}
	}
}
