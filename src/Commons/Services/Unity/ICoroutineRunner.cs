/*
 * Starts a Unity coroutine from an IEnumerator and returns its Coroutine handle.
 */
using System.Collections;
using UnityEngine;

namespace Commons.Services.Unity
{
	public interface ICoroutineRunner
	{
		Coroutine Execute(IEnumerator action);
	}
}
