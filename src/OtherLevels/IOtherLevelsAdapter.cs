/*
 * Disposable adapter that accepts a new tracking id string.
 */
using System;

namespace OtherLevels
{
	public interface IOtherLevelsAdapter : IDisposable
	{
		void UpdateTrackingId (string trackingId);
	}
}
