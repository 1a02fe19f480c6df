/*
 * Five states with implicit values zero through four, Ready to Finished.
 */
namespace Calnorex.Commons.Daemons
{
	public enum DaemonState
	{
		Ready,
		Running,
		Paused,
		Stopping,
		Finished
	}
}
