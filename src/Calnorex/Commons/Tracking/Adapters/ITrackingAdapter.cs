/*
 * Declares adapters that build query strings for install and session tracking.
 */
using Calnorex.Commons.Utils.Threading;

namespace Calnorex.Commons.Tracking.Adapters
{
	public interface ITrackingAdapter
	{
		string GetInstallQueryString();
		string GetSessionQueryString();
	}
}
