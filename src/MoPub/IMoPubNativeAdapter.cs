/*
 * Disposable adapter that loads by ad unit id string.
 */
using System;

namespace MoPub
{
	public interface IMoPubNativeAdapter : IDisposable
	{
		void Load (string adUnitId);
	}
}
